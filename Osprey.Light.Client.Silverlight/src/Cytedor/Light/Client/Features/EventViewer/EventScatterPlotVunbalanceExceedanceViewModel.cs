/*
 * Builds the points of a voltage unbalance exceedance scatter plot, one (Duration, Maximum1) pair
 * per event, in input order. This happens once, in the constructor. If any event cannot be read,
 * the exception is logged and shown in an ErrorWindow, and ItemsSource stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;

using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVunbalanceExceedanceViewModel : PropertyChangedBase
    {
        public EventScatterPlotVunbalanceExceedanceViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource =
                    classifiedEvents.Select(e => Tuple.Create(e.Value.Duration.Value, e.Value.Maximum1.Value)).ToList();
            }
            catch (Exception err)
            {
                ShowErrorWindow(err);
            }
        }

        /// <summary>
        /// The setter is private and is called only by the constructor, so the list is fixed before
        /// any view reads it. No change notification is raised for it.
        /// </summary>
        public IList<Tuple<double, double>> ItemsSource
        {
            get;
            private set;
        }

        public void ShowMessage(string message)
        {
        }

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
