/*
 * Maps each classified event to a scatter-plot point of (duration, Maximum1) in the constructor
 * and exposes the points through ItemsSource. If building fails, the exception is logged and shown
 * in a modal error dialog, and ItemsSource stays null.
 */
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVthdExceedanceViewModel : PropertyChangedBase
    {
        public EventScatterPlotVthdExceedanceViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                // Either nullable .Value throws for an event lacking Duration or Maximum1, which
                // ends the whole projection in the catch. ToList makes it run within the try.
                ItemsSource = classifiedEvents.Select(e => Tuple.Create((double) e.Value.Duration.Value,
                    (double) e.Value.Maximum1.Value)).ToList();
            }
            catch (Exception ex)
            {
                ShowErrorWindow(ex);
            }
        }

        public IList<Tuple<double, double>> ItemsSource { get; private set; }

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
