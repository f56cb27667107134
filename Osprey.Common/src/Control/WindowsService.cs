/*
 * Starts and stops installed Windows services through ServiceController. It first waits out any
 * pending transition, so commands are sent only from a settled Stopped or Running state. Start and
 * Stop return false only when the service stays in another status for the whole timeout. A service
 * logged as FAIL still returns true.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;


namespace Osprey.Common.Control
{
	public class WindowsService
	{
		private static readonly TimeSpan TIMEOUT = new TimeSpan(0, 1, 0);

		public static Action<string> LogWrite = Console.Write;
		public static Action<string> LogWriteLine = Console.WriteLine;

		/// <summary>
		/// Matches the service name by exact, case-sensitive string equality against the installed
		/// services.
		/// </summary>
		public static bool Exists(string serviceName)
		{
			return ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName) != null;
		}

		/// <summary>
		/// Returns true when the service is still neither Stopped nor Running after one minute,
		/// checking once per second. Returns false as soon as it settles.
		/// </summary>
		private static bool WaitForPending(string serviceName)
		{
			var controller = new ServiceController(serviceName);
			var timeout = DateTime.Now + TIMEOUT;
			while (timeout > DateTime.Now)
			{
				if (controller.Status == ServiceControllerStatus.Stopped ||
				    controller.Status == ServiceControllerStatus.Running)
					return false;
				Thread.Sleep(1000);
				controller.Refresh();
			}

			return true;
		}

		public static bool Start(string serviceName)
		{
			var controller = new ServiceController(serviceName);
			if (WaitForPending(serviceName))
			{
				LogWriteLine(
					$"Service \"{serviceName}\" is stuck in status {controller.Status}. Unable to start service.");
				return false;
			}

			LogWriteLine($"Starting service \"{serviceName}\"...");
			// Only a Stopped service is sent the start command; any other settled status counts as
			// already started.
			if (controller.Status == ServiceControllerStatus.Stopped)
			{
				controller.Start();
				controller.WaitForStatus(ServiceControllerStatus.Running, TIMEOUT);
				if (controller.Status == ServiceControllerStatus.Running)
					LogWriteLine("SUCCESS");
				else
				{
					LogWriteLine("FAIL");
					LogWriteLine($"The service could not be started within {TIMEOUT} time");
				}
			}
			else
			{
				LogWriteLine("Service already started");
			}

			return true;
		}

		public static bool Stop(string serviceName)
		{
			var controller = new ServiceController(serviceName);
			if (WaitForPending(serviceName))
			{
				LogWriteLine(
					$"Service \"{serviceName}\" is stuck in status {controller.Status}. Unable to stop service.");
				return false;
			}

			LogWriteLine($"Stopping service \"{serviceName}\"...");
			if (controller.Status == ServiceControllerStatus.Running)
			{
				controller.Stop();
				controller.WaitForStatus(ServiceControllerStatus.Stopped, TIMEOUT);
				if (controller.Status == ServiceControllerStatus.Stopped)
					LogWriteLine("SUCCESS");
				else
				{
					LogWriteLine("FAIL");
					LogWriteLine($"The service could not be stopped within {TIMEOUT} time");
				}
			}
			else
				LogWriteLine("Service already stopped");

			return true;
		}
	}
}
