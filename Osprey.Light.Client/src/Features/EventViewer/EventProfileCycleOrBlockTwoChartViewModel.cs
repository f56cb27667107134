/*
 * Builds two charts of an event's sixth-cycle samples, each with three coloured phase series. The
 * first chart covers the window from pre-start to post-start and plots seconds from the event
 * start. The second covers pre-stop to post-stop and plots seconds from the event's measurement
 * timestamp. The constructor reads the four window bounds and picks the Y title and a
 * per-parameter selector. It then filters the samples to each window and splits the selected
 * values into three index-aligned series. Each chart gets its own zoom and crosshair manager,
 * exposed through change-notifying properties and released on close, and construction errors are
 * logged and shown in a modal error window.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Visiblox.Charts;
using static System.Windows.Media.Colors;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// A Caliburn.Micro Screen, so OnDeactivate runs whenever the hosting conductor deactivates or
    /// closes it.
    /// </summary>
    public class EventProfileCycleOrBlockTwoChartViewModel : Screen
    {
        /// <summary>
        /// Backing fields for the two charts' behaviour managers; each is written only by its own
        /// property setter, so each change raises its own notification.
        /// </summary>
        private IBehaviour _chartBehaviour1;
        private IBehaviour _chartBehaviour2;

        public EventProfileCycleOrBlockTwoChartViewModel(ClassifiedEventViewModel classifiedEvent)
        {
            // Any exception here, including the InvalidOperationException thrown when one of the
            // four bounds or StartTimestampUtc has no value, goes to the error window; properties
            // assigned after the failing step stay null.
            try
            {
                // All four bounds are read first, so a missing one aborts construction before any
                // title, behaviour or series is set.
                DateTime preStartDate = classifiedEvent.Value.PreStartTimestampUtc.Value;
                DateTime postStartDate = classifiedEvent.Value.PostStartTimestampUtc.Value;
                DateTime preStopDate = classifiedEvent.Value.PreStopTimestampUtc.Value;
                DateTime postStopDate = classifiedEvent.Value.PostStopTimestampUtc.Value;

                MonitorParameterTypes paramType = classifiedEvent.Prototype.ParameterType;

                this.XAxis1Title = ApplicationStrings.EventProfileCycleOrBlockTwoChartViewModel_XAxisTitle;
                this.XAxis2Title = this.XAxis1Title;
                // SelectYAxisTitle returns null only after an exception in its switch. The
                // IsNullOrEmpty check also catches an empty resource string, and both cases fall
                // back to the enum member's name.
                this.YAxis1Title = this.SelectYAxisTitle(paramType);
                if (string.IsNullOrEmpty(this.YAxis1Title))
                {
                    this.YAxis1Title = paramType.ToString();
                }

                // Both charts plot the same parameter, so they share the axis titles.
                this.YAxis2Title = this.YAxis1Title;

                // Separate calls give each chart its own manager instance, so the two charts do
                // not share behaviour objects.
                this.ChartBehaviour1 = this.CreateBehaviours();
                this.ChartBehaviour2 = this.CreateBehaviours();

                // The first chart keeps samples between the pre-start and post-start bounds and
                // measures X from StartTimestampUtc; e.g. a sample 0.2 s before the start plots at
                // X = -0.2.
                this.Chart1Series = this.CreateSeriesCollection(
                    classifiedEvent,
                    preStartDate,
                    postStartDate,
                    CreateSelector(paramType, classifiedEvent.Value.StartTimestampUtc.Value));

                // This chart measures time from the event stop (the measurement time), so its X
                // values are near zero like the first chart's.
                this.Chart2Series = this.CreateSeriesCollection(
                    classifiedEvent,
                    preStopDate,
                    postStopDate,
                    CreateSelector(paramType, classifiedEvent.Value.MeasurementTimestampUtc));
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
                // Both managers are cleared on close, each raising its own change notification; a
                // plain deactivate keeps them.
                this.ChartBehaviour1 = null;
                this.ChartBehaviour2 = null;
            }

            base.OnDeactivate(close);
        }

        public string Chart1Title { get { return ApplicationStrings.EventProfileCycleOrBlockTwoChartViewModel_ChartTitle1; } }

        public string Chart2Title { get { return ApplicationStrings.EventProfileCycleOrBlockTwoChartViewModel_ChartTitle2; } }

        public string XAxis1Title { get; private set; }

        public string XAxis2Title { get; private set; }

        public string YAxis1Title { get; private set; }

        public string YAxis2Title { get; private set; }

        public IBehaviour ChartBehaviour1
        {
            get
            {
                return this._chartBehaviour1;
            }
            private set
            {
                // Assigning the same instance again raises no notification.
                if (this._chartBehaviour1 != value)
                {
                    this._chartBehaviour1 = value;
                    this.NotifyOfPropertyChange(() => this.ChartBehaviour1);
                }
            }
        }

        public IBehaviour ChartBehaviour2
        {
            get
            {
                return this._chartBehaviour2;
            }
            private set
            {
                // Assigning the same instance again raises no notification.
                if (this._chartBehaviour2 != value)
                {
                    this._chartBehaviour2 = value;
                    this.NotifyOfPropertyChange(() => this.ChartBehaviour2);
                }
            }
        }

        /// <summary>
        /// Both series collections are assigned once in the constructor and raise no change
        /// notification.
        /// </summary>
        public SeriesCollection<IChartSeries> Chart1Series { get; private set; }

        public SeriesCollection<IChartSeries> Chart2Series { get; private set; }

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
        /// Returns a function mapping a sample to (seconds since startDate, phase 1, phase 2, phase
        /// 3); e.g. a sample 20 ms after startDate gives 200,000 / 10,000,000 = 0.02. Voltage,
        /// current and angle fill all three phases, frequency fills phase 1 only, and other types
        /// fill none. A null sample maps to a null tuple.
        /// </summary>
        private Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> CreateSelector(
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

                    // Other parameter types keep the X value but carry no Y values, so every
                    // series entry is null.
                    default:
                        {
                            return (point => point == null
                                                 ? null
                                                 : new Tuple<double, float?, float?, float?>(
                                                     (point.MeasurementTimestampUtc - startDate).Ticks
                                                     / (double)TimeSpan.TicksPerSecond,
                                                        null,
                                                        null,
                                                        null));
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
        /// Gives a dedicated localized title for voltage, current, frequency and angle, and the
        /// enum member's name for any other type.
        /// </summary>
        private string SelectYAxisTitle(MonitorParameterTypes paramType)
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
        /// Each call returns a new manager with one zoom and one crosshair behaviour.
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
            // The style only sets the line stroke colour for one phase.
            var style = new Style(typeof(DiscontinuousLineSeries));
            style.Setters.Add(
                    new Setter(
                        LineSeries.LineStrokeProperty,
                        new SolidColorBrush(lineColor)));

            // Under Discontinuous mode a null entry breaks the line. The gap style is read from
            // the application resource "NullHandlingStyle", and the as cast gives null if that
            // resource is not a Style.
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
        /// startDate and endDate bound the window by sample timestamp, while the selector carries
        /// its own X origin, so the window edges and X = 0 need not coincide.
        /// </summary>
        private SeriesCollection<IChartSeries> CreateSeriesCollection(
                ClassifiedEventViewModel classifiedEvent,
                DateTime startDate,
                DateTime endDate,
                Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> selector)
        {
            var phase1 = new DataSeries<double, float>();
            var phase2 = new DataSeries<double, float>();
            var phase3 = new DataSeries<double, float>();

            // Null samples are removed first because the where clause below reads each sample's
            // timestamp and would throw on null. As a result, a null sample adds no gap to the
            // lines. ToList takes a snapshot of the samples at this point.
            var nonNullSamples = classifiedEvent.SixCycleDataPoints
                                                .Where(p => p != null)
                                                .ToList();

            // Both bounds are inclusive: for a window 10:00:00 to 10:00:02, a sample at exactly
            // 10:00:02 is kept and one at 10:00:02.1 is dropped.
            foreach (var point in from p in nonNullSamples
                                  where p.MeasurementTimestampUtc >= startDate && p.MeasurementTimestampUtc <= endDate
                                  select selector(p))
            {
                // A null tuple from the selector adds a null entry to all three series, keeping
                // them index-aligned.
                if (point == null)
                {
                    phase1.Add(null);
                    phase2.Add(null);
                    phase3.Add(null);
                }
                else
                {
                    // A missing phase value adds a null entry to that phase only, so the three
                    // series keep the same length.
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
