/*
 * Wraps a selected classified event for passing between components. IsAssigned tells a message
 * built with null apart from one that holds an event. LogError writes the exception to the log at
 * Warning level, and both ShowErrorWindow overloads log and then open an ErrorWindow.
 */
using Osprey.Common.Log.Silverlight;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventSelectedMessage
    {
        /// <summary>
        /// Readonly and set only in the constructor. It is null when the message was built with
        /// null.
        /// </summary>
        public readonly ClassifiedEventViewModel Event;

        public EventSelectedMessage(ClassifiedEventViewModel e)
        {
            try
            {
                Event = e;
            }
            catch (System.Exception err)
            {
                LogError(err);
            }
        }

        public bool IsAssigned
        {
            get
            {
                return Event != null;
            }
        }

        public void LogError(System.Exception err)
        {
            // Logs the exception object and its message, but unlike ShowErrorWindow it opens no
            // window.
            Osprey.Common.Log.Silverlight.Logger.Log(err, LogLevel.Warning, err.Message);
        }

        public void ShowMessage(string message)
        {
        }

        public void ShowErrorWindow(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Osprey.Common.Log.Silverlight.Logger.Log(LogLevel.Warning, e.Error.Message);
            new Osprey.Light.Client.Views.ErrorWindow(e.Error).ShowDialog();
        }

        public void ShowErrorWindow(System.Exception e)
        {
            Osprey.Common.Log.Silverlight.Logger.Log(e, LogLevel.Warning, e.Message);
            new Osprey.Light.Client.Views.ErrorWindow(e).ShowDialog();
        }
    }
}
