using System;
using System.Configuration;
using System.IO;

namespace Osprey.Common.Control.Constants
{
	/// <summary>
	/// Paths of the installed programs, from the program's settings (appSettings keys of the same
	/// names). The installer puts the server host in the same bin folder as the other programs,
	/// so without a setting its path is taken beside the running program.
	/// </summary>
	public static class WindowsInstallerProperties
	{
		public static string ServerGatewayExePath =>
			ConfigurationManager.AppSettings[nameof(ServerGatewayExePath)]
			?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Osprey.Light.Services.Host.Console.exe");

		/// <summary>
		/// The Firebird guardian executable (fbguard.exe of the Firebird installation).
		/// </summary>
		public static string FirebirdGuardExePath => ConfigurationManager.AppSettings[nameof(FirebirdGuardExePath)];
	}
}
