/*
 * Turns a failed asynchronous call or a caught exception into a logged error plus a modal message,
 * and returns false so the caller can stop; when there is no error nothing is shown and true is
 * returned. Logging and the dialog are both scheduled through Caliburn.Micro's Execute.OnUIThread,
 * so callers may run on a background thread. Three of the four entry points open an ErrorWindow
 * built from the exception; the overload with custom text shows a Telerik alert with that text
 * instead.
 */
using System;
using System.ComponentModel;

using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Views;
using Osprey.Common.Log.Silverlight;

namespace Osprey.Light.Client.Framework
{
    /// <summary>
    /// Step 1: Add the EnsureExecuteOK() function to your code wherever needed.
    /// Step 2: pass the AsyncCompletedEventArgs (AsyncCompletedEventArgs e) to EnsureExecuteOK().
    /// Step 3: should it fail, an error-window will appear.
    /// </summary>
    public class ErrorHelper
    {
        public static bool EnsureExecuteOK(AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Execute.OnUIThread(() =>
                {
                    Logger.Log(e.Error, LogLevel.Error, e.Error.Message);
                    new ErrorWindow(e.Error).ShowDialog();
                });
                return false;
            }

            return true;
        }

        /// <summary>
        /// The user sees only customErrorText, never the exception message, while the full
        /// exception still goes to the log.
        /// </summary>
        public static bool EnsureExecuteOK(AsyncCompletedEventArgs e, string customErrorText)
        {
            if (e.Error != null)
            {
                Execute.OnUIThread(() =>
                {
                    Logger.Log(e.Error, LogLevel.Error, e.Error.Message);

                    TelerikWindowManager.Alert(
                        ApplicationStrings.Error,
                        customErrorText,
                        ApplicationStrings.OkButton);
                });

                return false;
            }

            return true;
        }

        /// <summary>
        /// A null exception means success; any non-null exception is logged and shown.
        /// </summary>
        public static bool EnsureExecuteOK(Exception ex)
        {
            if (ex != null)
            {
                Execute.OnUIThread(() =>
                {
                    Logger.Log(ex, LogLevel.Error, ex.Message);
                    new ErrorWindow(ex).ShowDialog();
                });
                return false;
            }
            else
            {
                return true; // everything is ok
            }
        }

        /// <summary>
        /// Has no null check and always schedules the window, so ex must be non-null; use
        /// EnsureExecuteOK(Exception) when null should mean success.
        /// </summary>
        public static void ShowErrorDialog(Exception ex)
        {
            Execute.OnUIThread(() =>
            {
                Logger.Log(ex, LogLevel.Error, ex.Message);
                new ErrorWindow(ex).ShowDialog();
            });            
        }

    }
}
