/*
 * Builds scatter-plot points from classified events, with duration on x and, on y, either the
 * maximum or the minimum depending on which threshold the event exceeded. The list is built once
 * in the constructor and exposed through ItemsSource. Any failure is logged and shown in a modal
 * error dialog, leaving ItemsSource null.
 */
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVoltageRegulationExceedanceViewModel : PropertyChangedBase
    {
        public EventScatterPlotVoltageRegulationExceedanceViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents.Select(e =>
                {
                    // If IsUpperThresholdExceeded is true, y is Maximum1, otherwise Minimum1. For
                    // example, true with Maximum1 = 253 and Minimum1 = 198 gives y = 253. Only the
                    // chosen field is read, so the other may be unset. A flag without a value
                    // throws.
                    var maxOrmin = e.Value.IsUpperThresholdExceeded.Value
                        ? e.Value.Maximum1.Value
                        : e.Value.Minimum1.Value;
                    // There is no cast here, so Duration and the extremes already hold double
                    // values, which keeps the result matching Tuple<double, double>.
                    var dur = e.Value.Duration.Value;
                    return Tuple.Create(dur, maxOrmin);
                }).ToList();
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
