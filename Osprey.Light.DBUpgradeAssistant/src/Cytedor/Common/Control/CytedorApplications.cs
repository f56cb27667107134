/*
 * Starts and stops two external programs. For each one it prefers an installed Windows service,
 * found by its service name, and otherwise launches or ends an executable found by file path. The
 * LogWrite and LogWriteLine setters pass the same delegate on to WindowsExe and WindowsService, so
 * all three classes write to one sink. Set them before any start or stop call so that its output
 * is captured. When no path is given, the executable paths come from WindowsInstallerProperties.
 */
using System;
using System.Diagnostics;
using Osprey.Common.Control.Constants;

namespace Osprey.Common.Control
{
    public class OspreyApplications
    {
        private static  Action<string> _logWrite = Console.Write;
        private static Action<string> _logWriteLine = Console.WriteLine;

        public static Action<string> LogWrite
        {
            get => _logWrite;
            // Only assigning through this property updates all three classes. Assigning
            // WindowsExe.LogWrite directly changes that class alone.
            set
            {
                _logWrite = value;
                WindowsExe.LogWrite = value;
                WindowsService.LogWrite = value;
            }
        }

        public static Action<string> LogWriteLine
        {
            get => _logWriteLine;
            set
            {
                _logWriteLine = value;
                WindowsExe.LogWriteLine = value;
                WindowsService.LogWriteLine = value;
            }
        }

        /// <summary>
        /// A non-null path skips the service check entirely and always launches the executable.
        /// With null, the service is tried first.
        /// </summary>
        public static bool StartServerGateway(string path = null)
        {
            if (path == null && WindowsService.Exists("ElveTecService"))
            {
                return WindowsService.Start("ElveTecService");
            }

            path = path ?? WindowsInstallerProperties.ServerGatewayExePath;
            return WindowsExe.Start(true, path);
        }

        public static bool StopServerGateway(Process process)
        {
            // A null process or one that has already exited returns false. The path overload
            // instead returns true for an executable that is already stopped.
            return process != null && !process.HasExited && WindowsExe.Stop(process);
        }

        public static bool StopServerGateway(string path = null)
        {
            if (path == null && WindowsService.Exists("ElveTecService"))
            {
                return WindowsService.Stop("ElveTecService");
            }

            path = path ?? WindowsInstallerProperties.ServerGatewayExePath;
            return WindowsExe.Stop(path);
        }

        public static bool StartFirebird()
        {
            if (WindowsService.Exists("FirebirdGuardianDefaultInstance"))
            {
                return WindowsService.Start("FirebirdGuardianDefaultInstance");
            }

            // This waits for the process to appear, up to the WindowsExe start timeout, before
            // returning.
            return WindowsExe.Start(true, WindowsInstallerProperties.FirebirdGuardExePath, "-a");
        }

        public static bool StopFirebird()
        {
            if (WindowsService.Exists("FirebirdGuardianDefaultInstance"))
            {
                return WindowsService.Stop("FirebirdGuardianDefaultInstance");
            }

            return WindowsExe.Stop(WindowsInstallerProperties.FirebirdGuardExePath);
        }
    }
}
