/*
 * Builds the points of a voltage THD exceedance scatter plot, one (Duration, Maximum1) pair per
 * event, in input order. The list is filled once, in the constructor. An exception from any event
 * is logged and shown in an ErrorWindow, and ItemsSource then stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;

using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVthdExceedanceViewModel : PropertyChangedBase
    {
        public EventScatterPlotVthdExceedanceViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents
                    .Select(e => Tuple.Create(e.Value.Duration.Value, e.Value.Maximum1.Value))
                    .ToList();
            }
            catch (Exception err)
            {
                ShowErrorWindow(err);
            }
        }

        public IList<Tuple<double, double>> ItemsSource
        {
            get;
            private set;
        }

        public void ShowMessage(string message)
        {
        }

        /// <summary>
        /// Logs only the message of the async error, without the exception object that the
        /// Exception overload below passes to the logger. It then shows that error in an
        /// ErrorWindow.
        /// </summary>
        public void ShowErrorWindow(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Logger.Log(LogLevel.Warning, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Warning, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
