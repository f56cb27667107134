/*
 * Builds the points of a voltage spike scatter plot, taking the x value from the event's
 * Description text and the y value from Maximum1. Any failure while building is logged and shown
 * in an ErrorWindow, and ItemsSource then stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;

using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVoltageSpikeViewModel : PropertyChangedBase
    {
        public EventScatterPlotVoltageSpikeViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                // The x value is the text after the first colon of Description, up to any second
                // colon, parsed by double.Parse in the current culture; "a:12.5" gives 12.5. With
                // no colon the index throws, and non-numeric text throws FormatException; both
                // land in the catch below.
                ItemsSource = classifiedEvents
                    .Select(e => Tuple.Create(double.Parse(e.Value.Description.Split(':')[1]), e.Value.Maximum1.Value))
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
