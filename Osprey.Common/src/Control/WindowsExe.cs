/*
 * Launches and stops executables by file path, identifying running instances only by process name.
 * Any process whose name equals the file name without extension counts as that executable. Start
 * launches elevated and polls until the process shows up. Stop asks every matching process to
 * close its main window, polls, then kills what remains. Both log progress and return whether the
 * executable ends in the wanted state.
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
	/// <summary>
	/// Start polls for at most 10 seconds; Stop waits up to one minute before killing.
	/// </summary>
	private static readonly TimeSpan START_TIMEOUT = new TimeSpan(0, 0, 10);
	private static readonly TimeSpan STOP_TIMEOUT = new TimeSpan(0, 1, 0);

	public static Action<string> LogWrite = Console.Write;
	public static Action<string> LogWriteLine = Console.WriteLine;

	/// <summary>
	/// Strips the directory and the final extension, so a path ending in Gateway.exe gives Gateway.
	/// The file name must contain a dot.
	/// </summary>
	private static string GetProcessName(string path)
	{
		var fi = new FileInfo(path);
		return fi.Name.Substring(0, fi.Name.LastIndexOf("."));
	}

	public static bool IsRunning(string path)
	{
		return Process.GetProcessesByName(GetProcessName(path)).Any();
	}

	public static bool Start(bool waitForStartup, string path, string arguments = null)
	{
		if (!File.Exists(path))
			throw new FileNotFoundException(path);

		LogWriteLine($"Starting executable \"{path}\" {arguments}...");
		if (IsRunning(path))
		{
			LogWriteLine("Executable already started");
			return true;
		}

		// The runAs verb with shell execute requests elevation. The started process is not kept,
		// so later checks go by name.
		Process.Start(new ProcessStartInfo(path)
		{
			Verb = "runAs",
			UseShellExecute = true,
			Arguments = arguments
		});

		if (waitForStartup)
		{
			var timeout = DateTime.UtcNow + START_TIMEOUT;
			while (!IsRunning(path) && DateTime.UtcNow < timeout)
				Thread.Sleep(100);
		}
		else
		{
			return true;
		}

		if (IsRunning(path))
		{
			LogWriteLine("SUCCESS");
			return true;
		}

		LogWriteLine("FAIL");
		LogWriteLine($"The executable could not be started");
		return false;
	}

	/// <summary>
	/// Stops one known process with a close request, up to one minute of waiting, then Kill. Errors
	/// from Kill are logged, not thrown.
	/// </summary>
	public static bool Stop(Process process)
	{
		if (!process.HasExited)
		{
			LogWriteLine($"Sending termination command to process {process.Id}");
			process.CloseMainWindow();

			if (!process.WaitForExit((int) STOP_TIMEOUT.TotalMilliseconds))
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

	public static bool Stop(string path)
	{
		LogWriteLine($"Stopping executable \"{path}\"...");
		if (!IsRunning(path))
		{
			LogWriteLine("Executable already stopped");
			return true;
		}

		var processes = Process.GetProcessesByName(GetProcessName(path));
		for (var i = 0; i < processes.Length; i++)
		{
			LogWriteLine($"Sending termination command to process {processes[i].Id}");
			processes[i].CloseMainWindow();
		}

		var timeout = DateTime.UtcNow + STOP_TIMEOUT;
		while (IsRunning(path) && DateTime.UtcNow < timeout)
			Thread.Sleep(100);
		if (IsRunning(path))
			for (var i = 0; i < processes.Length; i++)
			{
				LogWriteLine($"Killing process {processes[i].Id}");
				try
				{
					processes[i].Kill();
				}
				catch (Exception e)
				{
					LogWriteLine("Error: " + e.Message);
				}
			}

		// Gives killed processes a moment to leave the process list before the final check.
		Thread.Sleep(1000);
		if (!IsRunning(path))
		{
			LogWriteLine("SUCCESS");
			return true;
		}

		LogWriteLine("FAIL");
		LogWriteLine($"The executable could not be stopped");
		return false;
	}
}
}
