/*
 * Starts and stops the server gateway and the Firebird guardian. When a Windows service with the
 * expected name is installed, it goes through WindowsService; otherwise it launches or stops the
 * executable through WindowsExe. All three classes share the log delegates, so assigning them here
 * redirects their output too.
 */
using System;
using System.Diagnostics;

namespace Osprey.Common.Control
{
	public class OspreyApplications
	{
		private static Action<string> _logWrite = Console.Write;
		private static Action<string> _logWriteLine = Console.WriteLine;

		/// <summary>
		/// Setting this also overwrites the delegates of WindowsExe and WindowsService. Assigning
		/// those directly afterwards affects only that class.
		/// </summary>
		public static Action<string> LogWrite
		{
			get => _logWrite;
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
		/// An explicit path skips the service check and starts that executable, waiting for its
		/// process to appear.
		/// </summary>
		public static bool StartServerGateway(string path = null)
		{
			if (path == null && WindowsService.Exists("ElveTecService"))
				return WindowsService.Start("ElveTecService");
			if (path == null)
				path = Constants.WindowsInstallerProperties.ServerGatewayExePath;
			return WindowsExe.Start(true, path);
		}

		/// <summary>
		/// Returns false without stopping anything when the process is null or has already exited.
		/// </summary>
		public static bool StopServerGateway(Process process)
		{
			return process != null && !process.HasExited && WindowsExe.Stop(process);
		}

		public static bool StopServerGateway(string path = null)
		{
			if (path == null && WindowsService.Exists("ElveTecService"))
				return WindowsService.Stop("ElveTecService");
			if (path == null)
				path = Constants.WindowsInstallerProperties.ServerGatewayExePath;
			return WindowsExe.Stop(path);
		}

		public static bool StartFirebird()
		{
			return !WindowsService.Exists("FirebirdGuardianDefaultInstance")
				? WindowsExe.Start(true, Constants.WindowsInstallerProperties.FirebirdGuardExePath, "-a")
				: WindowsService.Start("FirebirdGuardianDefaultInstance");
		}

		public static bool StopFirebird()
		{
			return !WindowsService.Exists("FirebirdGuardianDefaultInstance")
				? WindowsExe.Stop(Constants.WindowsInstallerProperties.FirebirdGuardExePath)
				: WindowsService.Stop("FirebirdGuardianDefaultInstance");
		}
	}
}
