/*
 * Builds a single chart that plots an event's sixth-cycle samples as three coloured line series,
 * one per phase. The constructor reads the parameter type from the event prototype and uses it to
 * pick the Y-axis title and a selector function. Every sample is then run through that selector to
 * fill three index-aligned data series. Their X values are seconds since the event start, and
 * missing values become null entries so the lines break there. Zoom and crosshair behaviours are
 * exposed through a change-notifying property and released when the screen closes, and failures
 * during construction are logged and shown in a modal error window.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;
using Visiblox.Charts;
using Osprey.Common.DataContracts;
using static System.Windows.Media.Colors;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// A Caliburn.Micro Screen, so OnDeactivate runs whenever the hosting conductor deactivates or
    /// closes it.
    /// </summary>
    public class EventProfileCycleOrBlockOneChartViewModel : Screen
    {
        /// <summary>
        /// Backing field for ChartBehaviour; only the property setter writes it, so each change of
        /// instance raises a notification.
        /// </summary>
        private IBehaviour _chartBehaviour;

        public EventProfileCycleOrBlockOneChartViewModel(
            ClassifiedEventViewModel classifiedEvent)
        {
            // Any exception in this block, including the InvalidOperationException thrown when
            // StartTimestampUtc has no value, goes to the error window instead of propagating;
            // properties not yet assigned at that point stay null.
            try
            {
                MonitorParameterTypes paramType = classifiedEvent.Prototype.ParameterType;
                this.XAxisTitle = ApplicationStrings.EventProfileCycleOrBlockOneChartViewModel_XAxisTitle;
                this.YAxisTitle = SelectYAxisTitle(paramType);

                this.ChartBehaviour = this.CreateBehaviours();

                // The X origin is the event's start timestamp, so a sample taken exactly at the
                // start plots at X = 0.
                this.ChartSeries = this.CreateSeriesCollection(
                    classifiedEvent,
                    CreateSelector(paramType, classifiedEvent.Value.StartTimestampUtc.Value));
            }
            catch (Exception ex)
            {
                this.ShowErrorWindow(ex);
            }
        }

        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                // Setting null through the property raises a change notification, so the bound
                // chart drops the zoom and crosshair behaviours when the screen closes; a plain
                // deactivate keeps them.
                this.ChartBehaviour = null;
            }

            base.OnDeactivate(close);
        }

        public string ChartTitle { get { return ApplicationStrings.EventProfileCycleOrBlockOneChartViewModel_ChartTitle; } }

        public string XAxisTitle { get; private set; }

        public string YAxisTitle { get; private set; }

        public IBehaviour ChartBehaviour
        {
            get
            {
                return this._chartBehaviour;
            }
            private set
            {
                // Assigning the same instance again raises no notification.
                if (this._chartBehaviour != value)
                {
                    this._chartBehaviour = value;
                    this.NotifyOfPropertyChange(() => this.ChartBehaviour);
                }
            }
        }

        /// <summary>
        /// Assigned once in the constructor and never changed afterwards, so it raises no change
        /// notification.
        /// </summary>
        public SeriesCollection<IChartSeries> ChartSeries { get; private set; }

        /// <summary>
        /// Shows the error window with the given instance of <see cref="AsyncCompletedEventArgs" />.
        /// </summary>
        /// <param name="e">The instance of <see cref="AsyncCompletedEventArgs" />.</param>
        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            // Only the message of e.Error is logged, not the exception object as in the Exception
            // overload.
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        /// <summary>
        /// Shows the error window with the given instance of <see cref="Exception" />.
        /// </summary>
        /// <param name="e">The instance of <see cref="Exception" />.</param>
        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }

        /// <summary>
        /// Returns a function that turns one sample into (seconds since startDate, phase 1, phase
        /// 2, phase 3) for the given parameter type. The seconds are the tick difference divided by
        /// TicksPerSecond: a sample 1.5 s after startDate gives 15,000,000 / 10,000,000 = 1.5, and
        /// earlier samples give negative values. A null sample maps to a null tuple.
        /// </summary>
        internal static Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> CreateSelector(
            MonitorParameterTypes paramType,
            DateTime startDate)
        {
            try
            {
                switch (paramType)
                {
                    case (MonitorParameterTypes.Voltage):
                        {
                            return (point =>
                                        point == null
                                            ? null
                                            : new Tuple<double, float?, float?, float?>(
                                                    (point.MeasurementTimestampUtc - startDate).Ticks
                                                    / (double)TimeSpan.TicksPerSecond,
                                                    point.VRmsPct1,
                                                    point.VRmsPct2,
                                                    point.VRmsPct3));
                        }

                    case (MonitorParameterTypes.Current):
                        {
                            return (point =>
                                        point == null
                                            ? null
                                            : new Tuple<double, float?, float?, float?>(
                                                    (point.MeasurementTimestampUtc - startDate).Ticks
                                                    / (double)TimeSpan.TicksPerSecond,
                                                    point.IRms1,
                                                    point.IRms2,
                                                    point.IRms3));
                        }

                    // Frequency has a single value, so only the first slot is filled and phases 2
                    // and 3 get null entries for every sample.
                    case (MonitorParameterTypes.Frequency):
                        {
                            return (point =>
                                        point == null
                                            ? null
                                            : new Tuple<double, float?, float?, float?>(
                                                    (point.MeasurementTimestampUtc - startDate).Ticks
                                                    / (double)TimeSpan.TicksPerSecond,
                                                    point.Freq,
                                                    null,
                                                    null));
                        }

                    case MonitorParameterTypes.Angle:
                        {
                            return (point =>
                                        point == null
                                            ? null
                                            : new Tuple<double,
                                                    float?,
                                                    float?,
                                                    float?>(
                                                    (point.MeasurementTimestampUtc - startDate).Ticks
                                                    / (double)TimeSpan.TicksPerSecond,
                                                    point.VFundAngle1,
                                                    point.VFundAngle2,
                                                    point.VFundAngle3));
                        }

                    // Unhandled parameter types still yield X values but no Y values, so all three
                    // series hold only null entries.
                    default:
                        {
                            return point => point == null
                                ? null
                                : new Tuple<double, float?, float?, float?>(
                                    (point.MeasurementTimestampUtc - startDate).Ticks
                                    / (double)TimeSpan.TicksPerSecond,
                                        null,
                                        null,
                                        null);
                        }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }

            return null;
        }

        /// <summary>
        /// Maps the parameter type to its localized Y-axis title; types without a dedicated string
        /// fall back to the enum member's name.
        /// </summary>
        internal static string SelectYAxisTitle(MonitorParameterTypes paramType)
        {
            try
            {
                switch (paramType)
                {
                    case (MonitorParameterTypes.Voltage):
                        {
                            return ApplicationStrings.EventProfileCycleOrBlockChartView_VrmPercYAxisTitle;
                        }

                    case (MonitorParameterTypes.Current):
                        {
                            return ApplicationStrings.EventProfileCycleOrBlockChartView_IrmYAxisTitle;
                        }

                    case (MonitorParameterTypes.Frequency):
                        {
                            return ApplicationStrings.EventProfileCycleOrBlockChartView_FreqYAxisTitle;
                        }

                    case MonitorParameterTypes.Angle:
                        {
                            return ApplicationStrings.EventProfileCycleOrBlockChartView_AngleYAxisTitle;
                        }

                    default:
                        {
                            return paramType.ToString();
                        }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }

            return null;
        }

        /// <summary>
        /// Each call builds a new manager holding one zoom and one crosshair behaviour.
        /// </summary>
        private IBehaviour CreateBehaviours()
        {
            var returnValue = new BehaviourManager();
            returnValue.Behaviours.Add(new ZoomBehaviour());
            returnValue.Behaviours.Add(new CrosshairBehaviour());
            return returnValue;
        }

        private IChartSeries CreateSeries(
                Color lineColor,
                IDataSeries dataSeries)
        {
            // The style targets DiscontinuousLineSeries and only sets the line stroke, which gives
            // each phase its own colour.
            var style = new Style(typeof(DiscontinuousLineSeries));
            style.Setters.Add(
                    new Setter(
                        LineSeries.LineStrokeProperty,
                        new SolidColorBrush(lineColor)));

            // Discontinuous null handling makes a null entry break the line instead of joining its
            // neighbours. The style for those gaps comes from the application resource
            // "NullHandlingStyle", and the as cast yields null if that resource is not a Style.
            var returnValue = new DiscontinuousLineSeries
                                        {
                                            NullHandlingMode = NullHandlingMode.Discontinuous,
                                            NullHandlingStyle = Application.Current.Resources["NullHandlingStyle"] as Style,
                                            NormalStyle = style,
                                            DataSeries = dataSeries
                                        };

            return returnValue;
        }

        /// <summary>
        /// Each sample adds exactly one entry to each of the three series, so an index refers to
        /// the same sample in all of them.
        /// </summary>
        private SeriesCollection<IChartSeries> CreateSeriesCollection(
                ClassifiedEventViewModel classifiedEvent,
                Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> selector)
        {
            var phase1 = new DataSeries<double, float>();
            var phase2 = new DataSeries<double, float>();
            var phase3 = new DataSeries<double, float>();

            // The query is lazy, so the selector runs once per sample as the loop advances; a null
            // SixCycleDataPoints makes LINQ throw here.
            foreach (var point in from p in classifiedEvent.SixCycleDataPoints select selector(p))
            {
                if (point == null)
                {
                    // A null sample becomes a gap in all three lines.
                    phase1.Add(null);
                    phase2.Add(null);
                    phase3.Add(null);
                }
                else
                {
                    // A missing phase value becomes a gap in that phase only; e.g. a frequency
                    // tuple (0.5, 50, null, null) adds (0.5, 50) to phase 1 and nulls to phases 2
                    // and 3.
                    phase1.Add(point.Item2.HasValue ? new DataPoint<double, float>(point.Item1, point.Item2.Value) : null);
                    phase2.Add(point.Item3.HasValue ? new DataPoint<double, float>(point.Item1, point.Item3.Value) : null);
                    phase3.Add(point.Item4.HasValue ? new DataPoint<double, float>(point.Item1, point.Item4.Value) : null);
                }
            }

            // Phase 1 is drawn red, phase 2 green and phase 3 blue, matching the order of the
            // tuple items.
            return new SeriesCollection<IChartSeries>
                       {
                           this.CreateSeries(
                                Red,
                                phase1),
                           this.CreateSeries(
                                Green,
                                phase2),
                           this.CreateSeries(
                                Blue,
                                phase3)
                       };
        }
    }
}
