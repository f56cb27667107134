/*
 * Produces scatter points that pair each event's duration with its range, Maximum1 minus Minimum1,
 * and sets a chart title. Both are set once in the constructor. A failure is logged and shown in
 * an error window rather than propagated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Views;
using ApplicationStrings = Osprey.Light.Client.Assets.Resources.ApplicationStrings;
using Color = System.Windows.Media.Color;
using LineSeries = Visiblox.Charts.LineSeries;
using ScatterSeries = Visiblox.Charts.ScatterSeries;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotSignificantCurrentChangeViewModel : PropertyChangedBase
    {
        public EventScatterPlotSignificantCurrentChangeViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents.Select(
                    e =>
                    {
                        // For example, Maximum1 120, Minimum1 80 and Duration 0.5 give (0.5, 40).
                        // Every event must carry all three values, because a missing one makes
                        // .Value throw and no list is assigned.
                        return Tuple.Create(e.Value.Duration.Value, e.Value.Maximum1.Value - e.Value.Minimum1.Value);
                    }).ToList();

                // This runs after ItemsSource is built, so if the projection throws, ChartTitle is
                // never assigned and stays null.
                if (classifiedEvents.Count > 0 &&
                    classifiedEvents.Any(ev => ev.MonitorGroup.Type == MonitorGroupType.SignificantCurrentChange))
                {
                    ChartTitle = ApplicationStrings.EventScatterPlotSignificantCurrentChangeView_ChartTitle;

                }
                else
                {
                    ChartTitle = ApplicationStrings.EventScatterPlotSignificantCurrentChangeView_ChartTitle;
                }
            }
            catch (Exception exception)
            {
                ShowErrorWindow(exception);
            }
        }

        /// <summary>
        /// Holds one point per input event in input order; an empty input yields an empty list.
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
