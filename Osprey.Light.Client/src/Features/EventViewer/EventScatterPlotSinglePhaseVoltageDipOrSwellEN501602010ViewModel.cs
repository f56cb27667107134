/*
 * Maps classified events to scatter points of duration against residual voltage, one point per
 * event in input order. The points are computed once in the constructor and exposed through
 * ItemsSource. An exception during the mapping is logged and shown in an error window, and
 * ItemsSource then stays null.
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
    public class EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010ViewModel : PropertyChangedBase
    {
        public EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010ViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents.Select(
                    e =>
                        {
                            // An event without Duration or ResidualVoltage makes .Value throw, so
                            // one incomplete event leaves ItemsSource null. ToList makes that
                            // throw happen here, inside the try, rather than later when the list
                            // is enumerated.
                            return Tuple.Create(e.Value.Duration.Value, e.Value.ResidualVoltage.Value);
                        }).ToList();
            }
            catch (Exception exception)
            {
                ShowErrorWindow(exception);
            }
        }

        public IList<Tuple<double, double>> ItemsSource { get; private set; }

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
