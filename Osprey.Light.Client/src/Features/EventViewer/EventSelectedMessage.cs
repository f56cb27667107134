/*
 * Wraps a selected classified event so it can be passed as a message, with IsAssigned telling
 * whether an event was actually supplied. It also carries logging and error-dialog helpers.
 */
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Views;
using System;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventSelectedMessage
    {
        /// <summary>
        /// Set once in the constructor. It can be null, in which case IsAssigned is false.
        /// </summary>
        public readonly ClassifiedEventViewModel Event;

        public EventSelectedMessage(ClassifiedEventViewModel e)
        {
            try
            {
                Event = e;
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        public bool IsAssigned => Event != null;

        /// <summary>
        /// Logs the exception at Error level only. Unlike ShowErrorWindow, it opens no dialog.
        /// </summary>
        public void LogError(Exception err)
        {
            Logger.Log(err, LogLevel.Error, err.Message);
        }

        public void ShowMessage(string message)
        {
        }

        public void ShowErrorWindow(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
