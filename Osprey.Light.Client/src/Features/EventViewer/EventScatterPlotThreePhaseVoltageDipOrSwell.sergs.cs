/*
 * Builds scatter-plot points of (duration, residual voltage) from classified events in the
 * constructor and exposes them through ItemsSource. A failure while building is logged and shown
 * in a modal error dialog, leaving ItemsSource null.
 */
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class
        EventScatterPlotThreePhaseVoltageDipOrSwellViewModel : PropertyChangedBase
    {
        public EventScatterPlotThreePhaseVoltageDipOrSwellViewModel(
            IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                // A missing residual voltage becomes 0 through GetValueOrDefault and still yields
                // a point, so an event with duration 120 and no residual voltage plots at (120,
                // 0). A missing Duration still throws and drops the whole list.
                ItemsSource = classifiedEvents.Select(e => Tuple.Create((double) e.Value.Duration.Value,
                    (double) e.Value.ResidualVoltage.GetValueOrDefault())).ToList();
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
