/*
 * Builds the points of a voltage regulation exceedance scatter plot, one pair per event, in input
 * order. Each pair is the event's Duration and a y value picked per event from its maximum or
 * minimum. The list is built once, in the constructor. Any exception while reading the events is
 * logged and shown in an ErrorWindow, and ItemsSource is then left null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;

using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVoltageRegulationExceedanceViewModel : PropertyChangedBase
    {
        public EventScatterPlotVoltageRegulationExceedanceViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents
                    .Select(e =>
                            {
                                // Events whose IsUpperThresholdExceeded is true plot Maximum1, and
                                // every other event plots Minimum1. For example, an event with the
                                // flag false, Duration 2 and Minimum1 0.85 becomes the point (2,
                                // 0.85).
                                var y = e.Value.IsUpperThresholdExceeded.Value
                                            ? e.Value.Maximum1.Value
                                            : e.Value.Minimum1.Value;
                                return Tuple.Create(e.Value.Duration.Value, y); })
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
