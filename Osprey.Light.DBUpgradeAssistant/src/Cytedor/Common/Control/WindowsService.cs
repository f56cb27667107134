/*
 * Starts and stops Windows services by name through ServiceController. Before acting, each call
 * polls once a second, for up to one minute, until the service settles in Stopped or Running. A
 * service that is still in another state then makes the call return false without acting.
 * Otherwise the call sends the command only if the service is in the opposite state, waits up to a
 * minute for the target state, and logs the outcome. A service that is already in the target state
 * is logged and treated as success.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace Osprey.Common.Control
{
    public class WindowsService
    {
        public static Action<string> LogWrite = Console.Write;
        public static Action<string> LogWriteLine = Console.WriteLine;

        private static readonly TimeSpan TIMEOUT = new TimeSpan(0, 1, 0);

        /// <summary>
        /// The match uses exact string equality on ServiceName, so a display name or different
        /// casing is not found.
        /// </summary>
        public static bool Exists(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            var srv = services.FirstOrDefault(s => s.ServiceName == serviceName);
            return srv != null;
        }

        /// <summary>
        /// The result is inverted from what the name suggests. True means the service was still
        /// unsettled after the timeout, and false means it reached Stopped or Running.
        /// </summary>
        private static bool WaitForPending(string serviceName)
        {
            var service = new ServiceController(serviceName);
            DateTime end = DateTime.Now + TIMEOUT;
            while (end > DateTime.Now)
            {
                service.Refresh();
                // Status is refreshed on each pass, so a service that settles is seen within a second.
                if (service.Status == ServiceControllerStatus.Stopped || service.Status == ServiceControllerStatus.Running)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(1000);
            }
            return true;
        }
        public static bool Start(string serviceName)
        {
            var service = new ServiceController(serviceName);
            // Start and Stop return false only on this path.
            if (WaitForPending(serviceName))
            {
                LogWriteLine($"Service \"{serviceName}\" is stuck in status {service.Status}. Unable to start service.");
                return false;
            }
            LogWriteLine($"Starting service \"{serviceName}\"...");
            if (service.Status == ServiceControllerStatus.Stopped)
            {
                service.Start();
                // WaitForStatus blocks for up to TIMEOUT and throws
                // System.ServiceProcess.TimeoutException if Running is not reached. That exception
                // passes to the caller.
                service.WaitForStatus(ServiceControllerStatus.Running, TIMEOUT);
                if (service.Status == ServiceControllerStatus.Running)
                {
                    LogWriteLine("SUCCESS");
                }
                else
                {
                    LogWriteLine("FAIL");
                    LogWriteLine($"The service could not be started within {TIMEOUT} time");
                }
            }
            else
            {
                // Here the service is Running, so no command is sent and the call still returns
                // true.
                LogWriteLine("Service already started");
            }

            return true;
        }

        public static bool Stop(string serviceName)
        {
            var service = new ServiceController(serviceName);
            if (WaitForPending(serviceName))
            {
                LogWriteLine($"Service \"{serviceName}\" is stuck in status {service.Status}. Unable to stop service.");
                return false;
            }
            LogWriteLine($"Stopping service \"{serviceName}\"...");
            // After the pending wait, a status that is not Running is taken as already stopped.
            if (service.Status == ServiceControllerStatus.Running)
            {
                service.Stop();
                // As in Start, a missed timeout throws rather than reaching the FAIL branch.
                service.WaitForStatus(ServiceControllerStatus.Stopped, TIMEOUT);
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    LogWriteLine("SUCCESS");
                }
                else
                {
                    LogWriteLine("FAIL");
                    LogWriteLine($"The service could not be stopped within {TIMEOUT} time");
                }
            }
            else
            {
                LogWriteLine("Service already stopped");
            }

            return true;
        }
    }
}
