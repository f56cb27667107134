/*
 * Holds one process-wide WPF window and uses its Dispatcher to run delegates on that window's UI
 * thread, either synchronously or queued. MainForm must be assigned before Invoke or BeginInvoke
 * is called, or they throw. InvokeRequired only reports whether such a dispatch is needed.
 */
using System;
using System.Windows;

namespace Osprey.Light.Client.Common.Framework
{
    public static class UIThreadMarshal
    {
        /// <summary>
        /// Shared by all callers, and the setter does no checks, so the last assignment wins and
        /// null unregisters the window.
        /// </summary>
        static Window mainForm;

        public static Window MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        }

        public static bool InvokeRequired
        {
            // Returns the negation of CheckAccess, so this is true when the caller is off the UI
            // thread, and false when no window is registered.
            get
            {
                if (mainForm == null) return false;
                else return !mainForm.Dispatcher.CheckAccess();
            }
        }

        public static object Invoke(Delegate delegateMethod)
        {
            if (mainForm == null)
            {
                var ex = new Exception("No UI registered with UIThreadMarshal. Invoke is meaningless.");
                throw ex;
            }

            // Blocks the calling thread until the delegate has run, then returns its result.
            return mainForm.Dispatcher.Invoke(delegateMethod);
        }

        public static object BeginInvoke(Delegate delegateMethod)
        {
            if (mainForm == null)
            {
                var ex = new Exception("No UI registered with UIThreadMarshal. Invoke is meaningless.");
                throw ex;
            }

            return mainForm.Dispatcher.BeginInvoke(delegateMethod);
        }

        public static object BeginInvoke(Action action)
        {
            if (mainForm == null)
            {
                var ex = new Exception("No UI registered with UIThreadMarshal. Invoke is meaningless.");
                throw ex;
            }

            // The cast selects the Delegate-based overload, and the returned operation is boxed as
            // object.
            return mainForm.Dispatcher.BeginInvoke((Delegate) action);
        }
    }
}
