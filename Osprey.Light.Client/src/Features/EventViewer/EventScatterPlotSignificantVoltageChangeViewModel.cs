/*
 * Builds scatter points for voltage-change events, pairing duration with Maximum1 minus Minimum1.
 * It also picks a chart title and Y-axis label from the monitor group types in the list. Events
 * missing any of the three values are filtered out rather than failing the whole list. The title
 * checks run in a fixed priority order. Everything is set once in the constructor, and any
 * exception is logged and shown in an error window.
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
    public class EventScatterPlotSignificantVoltageChangeViewModel : PropertyChangedBase
    {
        public EventScatterPlotSignificantVoltageChangeViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                // Events with a null Duration, Minimum1 or Maximum1 are skipped here, so the
                // projection below never reads .Value on a missing value. Such events simply get
                // no point.
                ItemsSource = classifiedEvents
                    .Where(x =>
                        x.Value.Duration != null &&
                        x.Value.Minimum1 != null &&
                        x.Value.Maximum1 != null)
                    .Select(e =>
                        {
                            // For example, Maximum1 1.05, Minimum1 0.92 and Duration 3.0 give
                            // about (3.0, 0.13).
                            return Tuple.Create(e.Value.Duration.Value, e.Value.Maximum1.Value - e.Value.Minimum1.Value);
                        }).ToList();

                //RMS Change
                if (classifiedEvents.Count > 0 &&
                    classifiedEvents.Any(ev => ev.MonitorGroup.Type == MonitorGroupType.SignificantVoltageChange))
                {
                    // The type checks use the unfiltered list, so an event dropped for missing
                    // values still counts toward the title. Earlier branches win: a list holding
                    // both SignificantVoltageChange and RapidVoltageChange events gets this title.
                    ChartTitle = ApplicationStrings.EventScatterPlotSignificantVoltageChangeView_ChartTitle;
                    AxisYLabel = ApplicationStrings.EventScatterPlotSignificantVoltageChangeView_AxisYLabel;
                }
                //Rapid Voltage Change on RMS
                else if (classifiedEvents.Count > 0 &&
                    classifiedEvents.Any(ev => ev.MonitorGroup.Type == MonitorGroupType.RapidVoltageChange))
                {
                    ChartTitle = ApplicationStrings.EventScatterPlotRapidVoltageChangeView_ChartTitle;
                    AxisYLabel = ApplicationStrings.EventScatterPlotSignificantVoltageChangeView_AxisYLabel;
                }
                //Rapid Voltage Change on Phasor
                else if (classifiedEvents.Count > 0 &&
                    classifiedEvents.Any(ev => ev.MonitorGroup.Type == MonitorGroupType.RapidVoltagePhaseChange))
                {
                    // Only the RapidVoltagePhaseChange case switches the Y axis to the angle
                    // label. Every other branch uses the voltage-change label.
                    ChartTitle = ApplicationStrings.EventScatterPlotRapidVoltagePhaseChangeView_ChartTitle;
                    AxisYLabel = ApplicationStrings.EventScatterPlotRapidVoltageAngleChangeView_AxisYLabel;
                }
                //Oscillatory Phasor Voltage Change
                else if (classifiedEvents.Count > 0 &&
                    classifiedEvents.Any(ev => ev.MonitorGroup.Type == MonitorGroupType.OscillationPhasorVoltage))
                {
                    ChartTitle = ApplicationStrings.EventScatterPlotOscillationPhasorVoltageChangeView_ChartTitle;
                    AxisYLabel = ApplicationStrings.EventScatterPlotSignificantVoltageChangeView_AxisYLabel;
                }
                else
                {
                    // This branch is reached for an empty list or when none of the four types
                    // occurs, and its result matches the SignificantVoltageChange branch.
                    ChartTitle = ApplicationStrings.EventScatterPlotSignificantVoltageChangeView_ChartTitle;
                    AxisYLabel = ApplicationStrings.EventScatterPlotSignificantVoltageChangeView_AxisYLabel;
                }

            }
            catch (Exception exception)
            {
                ShowErrorWindow(exception);
            }
        }

        /// <summary>
        /// ChartTitle and AxisYLabel are assigned after the point list, so both stay null if
        /// building ItemsSource throws.
        /// </summary>
        public IList<Tuple<double, double>> ItemsSource { get; private set; }
        public string ChartTitle { get; private set; }
        public string AxisYLabel { get; private set; }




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
