/*
 * Builds scatter points for over/under-threshold events and picks a chart title from the monitor
 * group types present. Each point pairs the event's duration with its Maximum1 when the upper
 * threshold was exceeded, and with its Minimum1 otherwise. Both properties are set once in the
 * constructor. On any exception the error is logged and shown, and properties not yet set stay
 * null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Views;
using ApplicationStrings = Osprey.Light.Client.Assets.Resources.ApplicationStrings;
using Color = System.Windows.Media.Color;
using LineSeries = Visiblox.Charts.LineSeries;
using ScatterSeries = Visiblox.Charts.ScatterSeries;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotOverUnderFrequencyViewModel : PropertyChangedBase
    {

        public EventScatterPlotOverUnderFrequencyViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {

                ItemsSource = classifiedEvents.Select(
                    e =>
                        {
                            // For example, an event with IsUpperThresholdExceeded true, Maximum1
                            // 50.4 and Duration 2.0 becomes (2.0, 50.4). With the flag false,
                            // Minimum1 is used instead.
                            var value = e.Value.IsUpperThresholdExceeded.Value ? e.Value.Maximum1.Value : e.Value.Minimum1.Value;
                            var duration = e.Value.Duration.Value;
                            return Tuple.Create(duration, value);
                        }).ToList();


                //Frequency
                if (classifiedEvents.Count > 0 &&
                    classifiedEvents.Any(ev => ev.MonitorGroup.Type == MonitorGroupType.OverUnderFreqOnBlock))
                {
                    // The OverUnderFreqOnBlock check comes first. A list mixing
                    // OverUnderFreqOnBlock and SynchroPhasorRawFrequency events therefore gets
                    // this title, not the phasor one.
                    ChartTitle = ApplicationStrings.EventScatterPlotOverUnderFrequencyView_ChartTitle;

                }

                else if (classifiedEvents.Count > 0 &&
                    classifiedEvents.Any(ev => ev.MonitorGroup.Type == MonitorGroupType.SynchroPhasorRawFrequency))
                {
                    ChartTitle = ApplicationStrings.EventScatterPlotOverUnderFrequencyOnPhasorView_ChartTitle;
                }
                else
                {
                    // This branch is reached for an empty list or when no event has either type,
                    // and it uses the same title as the block case.
                    ChartTitle = ApplicationStrings.EventScatterPlotOverUnderFrequencyView_ChartTitle;
                }


            }
            catch (Exception exception)
            {
                ShowErrorWindow(exception);
            }
        }

        /// <summary>
        /// If the projection throws, ChartTitle is never reached and stays null along with
        /// ItemsSource.
        /// </summary>
        public IList<Tuple<double, double>> ItemsSource { get; private set; }
        public string ChartTitle { get; private set; }



        public void ShowMessage(string message)
        {
        }

        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            // Log the error
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        public void ShowErrorWindow(Exception e)
        {
            // Log the error
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
