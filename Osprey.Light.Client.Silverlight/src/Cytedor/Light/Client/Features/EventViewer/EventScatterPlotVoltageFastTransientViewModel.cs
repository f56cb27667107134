/*
 * Turns the classified events into the points of a fast-transient scatter plot, one (Duration,
 * Maximum1) pair per event, in input order. The points are built once, in the constructor. If
 * reading any event throws, the error is logged and shown in an ErrorWindow, and ItemsSource stays
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;

using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVoltageFastTransientViewModel : Screen
    {
        public EventScatterPlotVoltageFastTransientViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                // ToList builds the whole list here, so every event is read inside the try block.
                // A bad value therefore fails now, not later when the view enumerates the points.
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
