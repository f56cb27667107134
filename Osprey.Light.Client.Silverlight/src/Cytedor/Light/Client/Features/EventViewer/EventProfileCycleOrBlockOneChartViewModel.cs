/*
 * Builds one chart of an event's profile: three coloured line series plotted against seconds since
 * the event started, with the y-axis title chosen by parameter type. The constructor picks a
 * selector for that type. The selector maps each six-cycle data point to elapsed seconds and up to
 * three values. CreateSeriesCollection runs every point through the selector and splits the values
 * into red, green and blue series that show gaps where values are missing. Zoom and crosshair
 * behaviours are bundled into one manager, which is dropped when the screen closes. Construction
 * errors are logged and shown in a modal error window.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Visiblox.Charts;

using Osprey.Common.DataContracts;


using Caliburn.Micro;

using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Graphs;
using Osprey.Light.Client.Features.Graphs.Interfaces;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;

using ErrorWindow = Osprey.Light.Client.Views.ErrorWindow;
using Logger = Osprey.Common.Log.Silverlight.Logger;
using LogLevel = Osprey.Common.Log.Silverlight.LogLevel;

using Osprey.Light.Client.Framework.Logging;




namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventProfileCycleOrBlockOneChartViewModel : Screen
    {
        /// <summary>
        /// Backs ChartBehaviour; set to null once the screen is closed.
        /// </summary>
        IBehaviour _chartBehaviour;

        public EventProfileCycleOrBlockOneChartViewModel(ClassifiedEventViewModel classifiedEvent)
        {
            try
            {
                // The parameter type decides both the y-axis title and which point fields the
                // selector reads.
                MonitorParameterTypes paramType = classifiedEvent.Prototype.ParameterType;

                XAxisTitle = ApplicationStrings.EventProfileCycleOrBlockOneChartViewModel_XAxisTitle;
                YAxisTitle = SelectYAxisTitle(paramType);

                ChartBehaviour = CreateBehaviours();
                // The event start time becomes zero on the x axis. StartTimestampUtc is nullable,
                // and .Value throws if it is empty, which lands in the catch below.
                ChartSeries = CreateSeriesCollection(classifiedEvent,
                    CreateSelector(paramType, classifiedEvent.Value.StartTimestampUtc.Value));
            }
            catch (Exception err)
            {
                // A failure leaves the properties not yet assigned at their defaults; for example,
                // ChartSeries stays null if building the series throws.
                ShowErrorWindow(err);
            }
        }

        protected override void OnDeactivate(bool close)
        {
            // Only a real close releases the behaviour; a plain deactivation keeps it.
            if (close) ChartBehaviour = null;
            base.OnDeactivate(close);
        }

        /// <summary>
        /// Returns a mapper from a data point to (elapsed seconds, value 1, value 2, value 3); a
        /// null point maps to a null tuple. TimeSpan ticks are 100 ns, so a point 2.5 s after
        /// startDate has 25,000,000 ticks and maps to 2.5. Points before startDate give negative
        /// seconds.
        /// </summary>
        internal static Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> CreateSelector(MonitorParameterTypes paramType, DateTime startDate)
        {
            try
            {
                switch (paramType)
                {
                    case MonitorParameterTypes.Voltage:
                        return (point) => point == null
                                              ? null
                                              : new Tuple<double, float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0, point.VrmsPerc1, point.VrmsPerc2, point.VrmsPerc3);
                    case MonitorParameterTypes.Current:
                        return (point) => point == null
                                              ? null
                                              : new Tuple<double, float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0, point.Irms1, point.Irms2, point.Irms3);
                    // Frequency fills only the first value, so the green and blue series get only
                    // nulls.
                    case MonitorParameterTypes.Frequency:
                        return (point) => point == null
                                              ? null
                                              : new Tuple<double, float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0, point.Freq, null, null);
                    // Any other type keeps the time but no values, so every series entry is null.
                    default:
                        return (point) => point == null
                                              ? null
                                              : new Tuple<double, float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0, null, null, null);
                }
            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
            }

            return null;
        }
        /// <summary>
        /// Unknown parameter types get an empty title.
        /// </summary>
        internal static string SelectYAxisTitle(MonitorParameterTypes paramType)
        {
            try
            {
                switch (paramType)
                {
                    case MonitorParameterTypes.Voltage:
                        return ApplicationStrings.EventProfileCycleOrBlockChartView_VrmPercYAxisTitle;
                    case MonitorParameterTypes.Current:
                        return ApplicationStrings.EventProfileCycleOrBlockChartView_IrmYAxisTitle;
                    case MonitorParameterTypes.Frequency:
                        return ApplicationStrings.EventProfileCycleOrBlockChartView_FreqYAxisTitle;
                    default:
                        return string.Empty;
                }
            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
            }

            return null;
        }

        IBehaviour CreateBehaviours()
        {
            // The manager combines zoom and crosshair into the single IBehaviour exposed as
            // ChartBehaviour.
            var manager = new BehaviourManager();

            manager.Behaviours.Add(new ZoomBehaviour());
            manager.Behaviours.Add(new CrosshairBehaviour());

            return manager;
        }
        IChartSeries CreateSeries(Color lineColor, IDataSeries dataSeries)
        {
            // This style sets only the line colour. The null-handling style comes from application
            // resources under the key NullHandlingStyle, and is null if missing or not a Style.
            var normalStyle = new Style(typeof(DiscontinuousLineSeries));
            normalStyle.Setters.Add(new Setter(DiscontinuousLineSeries.LineStrokeProperty, new SolidColorBrush(lineColor)));
            var series = new DiscontinuousLineSeries
                   {
                       NullHandlingMode = NullHandlingMode.Gap,
                       NullHandlingStyle = Application.Current.Resources["NullHandlingStyle"] as Style,
                       NormalStyle = normalStyle,
                       DataSeries = dataSeries
                   };

            return series;
        }
        SeriesCollection<IChartSeries> CreateSeriesCollection(ClassifiedEventViewModel classifiedEvent, Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> selector)
        {
            var red = new DataSeries<double, float>();
            var green = new DataSeries<double, float>();
            var blue = new DataSeries<double, float>();

            // Every series gets exactly one entry per source point, so indices stay aligned.
            // Example: a voltage point with VrmsPerc2 null adds points to red and blue and a null
            // to green, so only the green line breaks there.
            foreach (Tuple<double, float?, float?, float?> item in classifiedEvent.SixCycleDataPoints.Select(
                (p) => selector(p)))
            {
                // A null source point puts a gap in all three series.
                if (item == null)
                {
                    red.Add(null);
                    green.Add(null);
                    blue.Add(null);
                    continue;
                }
                red.Add(item.Item2.HasValue ? new DataPoint<double, float>(item.Item1, item.Item2.Value) : null);
                green.Add(item.Item3.HasValue ? new DataPoint<double, float>(item.Item1, item.Item3.Value) : null);
                blue.Add(item.Item4.HasValue ? new DataPoint<double, float>(item.Item1, item.Item4.Value) : null);
            }

            // Series order red, green, blue matches Item2, Item3 and Item4, the first, second and
            // third selected values.
            var seriesCollection = new SeriesCollection<IChartSeries>();
            seriesCollection.Add(CreateSeries(Colors.Red, red));
            seriesCollection.Add(CreateSeries(Colors.Green, green));
            seriesCollection.Add(CreateSeries(Colors.Blue, blue));
            return seriesCollection;
        }

        // Exposed to View

        public string ChartTitle
        {
            get
            {
                return ApplicationStrings.EventProfileCycleOrBlockOneChartViewModel_ChartTitle;
            }
        }

        /// <summary>
        /// Set only in the constructor; these titles raise no change notification.
        /// </summary>
        public string XAxisTitle { get; private set; }
        public string YAxisTitle { get; private set; }

        public IBehaviour ChartBehaviour
        {
            get { return _chartBehaviour; }
            private set
            {
                // Notifies only on an actual change, so assigning the same behaviour again is
                // silent.
                if (_chartBehaviour != value)
                {
                    _chartBehaviour = value;
                    NotifyOfPropertyChange(() => ChartBehaviour);
                }
            }
        }
        public SeriesCollection<IChartSeries> ChartSeries { get; private set; }

        /// <summary>
        /// Logs only the message of the asynchronous error, then shows that error in a modal
        /// window.
        /// </summary>
        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }
        /// <summary>
        /// Logs the exception with its message at Error level, then shows it in a modal error
        /// window.
        /// </summary>
        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
