/*
 * Launches and ends executables given by file path, but recognizes them only by process name,
 * which is the file name without its extension. Any process with that name counts, whatever folder
 * it runs from. Start launches with elevation through shell execute and can poll until the process
 * appears. Stop asks each main window to close, polls for up to a minute, then kills whatever is
 * still running. The log delegates are public fields that OspreyApplications overwrites when its
 * own log properties are set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Osprey.Common.Control
{
    public class WindowsExe
    {
        public static Action<string> LogWrite = Console.Write;
        public static Action<string> LogWriteLine = Console.WriteLine;

        private static readonly TimeSpan START_TIMEOUT = new TimeSpan(0, 0, 10);
        private static readonly TimeSpan STOP_TIMEOUT = new TimeSpan(0, 1, 00);

        /// <summary>
        /// For example, "C:\x\a.b.exe" gives "a.b". A file name with no dot makes LastIndexOf
        /// return -1, so Substring throws.
        /// </summary>
        private static string GetProcessName(string path)
        {
            FileInfo f = new FileInfo(path);
            string processName = f.Name.Substring(0, f.Name.LastIndexOf("."));
            return processName;
        }

        /// <summary>
        /// True if any process with that name exists, including a copy started from a different
        /// path.
        /// </summary>
        public static bool IsRunning(string path)
        {
            var p = Process.GetProcessesByName(GetProcessName(path));
            return p.Any();
        }

        public static bool Start(bool waitForStartup, string path, string arguments = null)
        {
            // A missing file throws before anything is logged. An executable that is already
            // running is not checked for this.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(path);
            }

            LogWriteLine($"Starting executable \"{path}\" {arguments}...");
            // An already running process returns true without launching a second copy.
            if (IsRunning(path))
            {
                LogWriteLine("Executable already started");
                return true;
            }

            // The "runAs" verb needs UseShellExecute. It requests elevation, and a declined prompt
            // comes back as an exception from Process.Start.
            Process.Start(new ProcessStartInfo(path)
            {
                Verb = "runAs",
                UseShellExecute = true,
                Arguments = arguments
            });

            // Without waiting, the method returns true right after launch and does not check the
            // process. With waiting, it polls every 100 ms for up to 10 seconds.
            if (waitForStartup == true)
            {
                DateTime end = DateTime.UtcNow + START_TIMEOUT;
                while (!IsRunning(path) && DateTime.UtcNow < end)
                { Thread.Sleep(100); }
            }else { return true; }

            // The final name check decides the result, so a process that exits during the wait
            // counts as a failure.
            if (IsRunning(path))
            {
                LogWriteLine("SUCCESS");
                return true;
            }
            else
            {
                LogWriteLine("FAIL");
                LogWriteLine($"The executable could not be started");
                return false;
            }

        }

        /// <summary>
        /// CloseMainWindow sends a polite request first, and Kill is used only if the process has
        /// not exited within STOP_TIMEOUT. Kill errors are logged, not thrown.
        /// </summary>
        public static bool Stop(Process process)
        {
            if (!process.HasExited)
            {
                LogWriteLine($"Sending termination command to process {process.Id}");
                process.CloseMainWindow();
                // 60000 ms for the one-minute timeout.
                var terminated = process.WaitForExit((int)STOP_TIMEOUT.TotalMilliseconds);
                if (!terminated)
                {
                    LogWriteLine($"Killing process {process.Id}");
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception e)
                    {
                        LogWriteLine("Error: " + e.Message);
                    }
                }
            }

            return process.HasExited;
        }

        /// <summary>
        ///     Attempts to close the main window of the executable, waits for the timeout, then forcibly kills if it wasn't able to close.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool Stop(string path)
        {
            LogWriteLine($"Stopping executable \"{path}\"...");
            if (!IsRunning(path))
            {
                LogWriteLine("Executable already stopped");
                return true;
            }

            // This one snapshot of processes is used both for the close requests and for the later
            // kills.
            var p = Process.GetProcessesByName(GetProcessName(path));
            for (int i = 0; i < p.Length; i++)
            {
                LogWriteLine($"Sending termination command to process {p[i].Id}");
                p[i].CloseMainWindow();
            }

            // Polls every 100 ms for up to one minute, so the method ends early once no process
            // with that name remains.
            DateTime end = DateTime.UtcNow + STOP_TIMEOUT;
            while (IsRunning(path) && DateTime.UtcNow < end)
            {
                Thread.Sleep(100);
            }

            if (IsRunning(path))
            {
                for (int i = 0; i < p.Length; i++)
                {
                    LogWriteLine($"Killing process {p[i].Id}");
                    try
                    {
                        // Kill throws if the process exited after the check. Catching the error
                        // here lets the loop go on to the remaining processes.
                        p[i].Kill();
                    }
                    catch (Exception e)
                    {
                        LogWriteLine("Error: " + e.Message);
                    }
                }
            }

            // The one-second pause gives killed processes time to disappear before the final name
            // check.
            Thread.Sleep(1000);

            if (!IsRunning(path))
            {
                LogWriteLine("SUCCESS");
                return true;
            }
            else
            {
                LogWriteLine("FAIL");
                LogWriteLine($"The executable could not be stopped");
                return false;
            }
        }
    }
}
