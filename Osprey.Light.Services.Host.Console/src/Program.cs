using System;
using System.Runtime.InteropServices;
using NLog.Config;
using Osprey.Common;
using Osprey.Common.Control;
using Osprey.Common.Framework;
using Osprey.Light.Services.Services;

namespace Osprey.Light.Services.Host.Console
{
    class Program
    {
        private static OspreyLightServiceHost host;

        // Kept in a field so the garbage collector does not collect the delegate
        // while native code still holds it.
        private static HandlerRoutine ctrlHandler;

        [DllImport("Kernel32")]
        public static extern Boolean SetConsoleCtrlHandler(HandlerRoutine Handler, Boolean Add);

        // A delegate type to be used as the handler routine
        // for SetConsoleCtrlHandler.
        public delegate Boolean HandlerRoutine(CtrlTypes CtrlType);

        // An enumerated type for the control messages
        // sent to the handler routine.
        public enum CtrlTypes
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT,
            CTRL_CLOSE_EVENT,
            /// <summary>
            /// Logoff and shutdown are 5 and 6 because Windows leaves 3 and 4 unused; these values
            /// must match the native ones.
            /// </summary>
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT
        }

        private static bool ConsoleCtrlCheck(CtrlTypes ctrlType)
        {
            System.Console.WriteLine("Ctrl-C Received!!!");
            System.Threading.Thread.Sleep(1000);
            host.Stop();
            // Returning true marks the event as handled, so later handlers in the chain are not
            // called.
            return true;
        }

        [STAThread]
        static void Main()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                ctrlHandler = ConsoleCtrlCheck;
                SetConsoleCtrlHandler(ctrlHandler, true);
                OspreyApplications.StartFirebird();
            }
            else
            {
                // Kernel32 and the Firebird Windows service are not there: Ctrl-C comes as CancelKeyPress,
                // and Firebird runs as the system's own service.
                System.Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    ConsoleCtrlCheck(CtrlTypes.CTRL_C_EVENT);
                };
            }
            // The "utc_date" renderer is registered before the log factory is set, so layouts that
            // use it can resolve it.
            ConfigurationItemFactory.Default.LayoutRenderers.RegisterDefinition("utc_date", typeof(UtcDateRenderer));
            OspreyLogManager.SetLogFactory(new OspreyLightLogFactory());
            // The database is started before the host is created.
            host = new OspreyLightServiceHost();
            host.WaitForKeyPress();
            host.Stop();
            // Exit ends the process even if foreground threads are still running.
            Environment.Exit(0);
        }
    }
}
