using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;

using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;
using Visiblox.Charts;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// The View Model is responsible for a being a bridge between data (which in this case is 'Event Profile Data') and the UI/Visualization (View)
    /// It gets all the event profile datapoints passed into it and put them in a collection for the View to use.
    /// </summary>
    public class EventProfileCycleOrBlockTwoChartViewModel : Screen
    {
        #region Constructors

        public EventProfileCycleOrBlockTwoChartViewModel(ClassifiedEventViewModel classifiedEvent)
        {
            try {
                // The casts and .Value throw when a timestamp is missing, and the catch then shows
                // an error window while the charts stay unset.
                var preStartDate = (DateTime)classifiedEvent.Value.PreStartTimestampUtc;
                var postStartDate = (DateTime)classifiedEvent.Value.PostStartTimestampUtc;
                var preStopDate = (DateTime)classifiedEvent.Value.PreStopTimestampUtc;
                var postStopDate = (DateTime)classifiedEvent.Value.PostStopTimestampUtc;
                var paramType = classifiedEvent.Prototype.ParameterType;
                
                XAxis1Title = XAxis2Title = ApplicationStrings.EventProfileCycleOrBlockTwoChartViewModel_XAxisTitle;
                YAxis1Title = YAxis2Title = SelectYAxisTitle(paramType);

                // Each chart gets its own behaviour instance.
                ChartBehaviour1 = CreateBehaviours();
                ChartBehaviour2 = CreateBehaviours();

                // Create two charts, one for one-second before the start (called 'cycle or block min one'),
                // one for one-second after the stop (called 'cycle or block plus one'), with the event occupying
                // the middle.

                Chart1Series = CreateSeriesCollection(classifiedEvent,
                    preStartDate, postStartDate,
                    CreateSelector(paramType, classifiedEvent.Value.StartTimestampUtc.Value));

                // The second chart uses the event stop (the measurement time) as time zero, as the
                // first uses the start.
                Chart2Series = CreateSeriesCollection(classifiedEvent,
                    preStopDate, postStopDate,
                    CreateSelector(paramType, classifiedEvent.Value.MeasurementTimestampUtc));
            }
            catch (Exception ex) {
                ShowErrorWindow(ex);
            }
        }

        #endregion Constructors

        #region Overrides

        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                // The behaviours are released on close so the charts drop their zoom and crosshair
                // references.
                ChartBehaviour1 = null;
                ChartBehaviour2 = null;
            }
            base.OnDeactivate(close);
        }

        #endregion Overrides

        #region Functions

        /// <summary>
        /// The x value is seconds since startDate; 10,000,000 ticks make one second, so a point 250
        /// ms after the start gives 0.25. Negative values fall before the start.
        /// </summary>
        private Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> CreateSelector(MonitorParameterTypes paramType, DateTime startDate)
        {
            try
            {
                switch (paramType) {
                    case MonitorParameterTypes.Vrms:
                        return point => {
                            if (point == null) return null;
                            return new Tuple<double,
                            float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0,
                                                    point.VrmsPerc1, point.VrmsPerc2, point.VrmsPerc3);
                        };
                    case MonitorParameterTypes.Irms:
                        return point => {
                            if (point == null) return null;
                            return new Tuple<double,
                            float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0,
                                                    point.Irms1, point.Irms2, point.Irms3);
                        };
                    case MonitorParameterTypes.Freq:
                        return point => {
                            if (point == null) return null;
                            return new Tuple<double,
                            float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0,
                                                    point.Freq, null, null);
                        };
                    default:
                        // For unknown parameter types only time values are produced, so every
                        // series shows gaps.
                        return point => {
                            if (point == null) return null;
                            return new Tuple<double,
                            float?, float?, float?>((point.MeasurementTimestampUtc - startDate).Ticks / 10000000.0,
                                                    null, null, null);
                        };
                }
                    
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
            return null;
        }

        private string SelectYAxisTitle(MonitorParameterTypes paramType)
        {
            try
            {
                switch (paramType)
                {
                    case MonitorParameterTypes.Vrms:
                        return ApplicationStrings.EventProfileCycleOrBlockChartView_VrmPercYAxisTitle;
                    case MonitorParameterTypes.Irms:
                        return ApplicationStrings.EventProfileCycleOrBlockChartView_IrmYAxisTitle;
                    case MonitorParameterTypes.Freq:
                        return ApplicationStrings.EventProfileCycleOrBlockChartView_FreqYAxisTitle;
                    default:
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
            return null;
        }

        private SeriesCollection<IChartSeries> CreateSeriesCollection(ClassifiedEventViewModel classifiedEvent,
            DateTime startDate, DateTime endDate, Func<SixthCycleDataPoint, Tuple<double, float?, float?, float?>> selector)
        {
            var redDataPoints = new DataSeries<double, float>();
            var greenDataPoints = new DataSeries<double, float>();
            var blueDataPoints = new DataSeries<double, float>();

            // Null points are dropped here, so the selector never returns null for them;
            // SixCycleDataPoints must already be set by the enrichment, or this line throws.
            var sixCycleDataPoints = classifiedEvent.SixCycleDataPoints.Where(p => p != null).ToList();
            foreach (var vdp in (from point in sixCycleDataPoints
                         where point.MeasurementTimestampUtc >= startDate && point.MeasurementTimestampUtc <= endDate
                         select selector(point)))
            {
                // If the point is null, add a breaking point to create a gap in the data,
                // otherwise add the values (which may also be null, in which case, the series
                // will also be broken).
                if (vdp == null ) {
                    redDataPoints.Add(null);
                    greenDataPoints.Add(null);
                    blueDataPoints.Add(null);
                }
                else {
                    // A missing phase value is stored as a null point, which breaks that line at
                    // this spot.
                    redDataPoints.Add(vdp.Item2.HasValue ? new DataPoint<double, float>(vdp.Item1, vdp.Item2.Value) : null);
                    greenDataPoints.Add(vdp.Item3.HasValue ? new DataPoint<double, float>(vdp.Item1, vdp.Item3.Value) : null);
                    blueDataPoints.Add(vdp.Item4.HasValue ? new DataPoint<double, float>(vdp.Item1, vdp.Item4.Value) : null);
                }
            }

            // Add the series to the collection
            var results = new SeriesCollection<IChartSeries> {
                CreateSeries(Colors.Red, redDataPoints),
                CreateSeries(Colors.Green, greenDataPoints),
                CreateSeries(Colors.Blue, blueDataPoints)
            };
            return results;
        }

        /// <summary>
        /// Creates the behaviours which dictate the objects which need to be on the chart
        /// in order for it to zoom and have the crosshair shape
        /// </summary>
        private IBehaviour CreateBehaviours()
        {
            var behaviours = new BehaviourManager();
                                
            behaviours.Behaviours.Add(new ZoomBehaviour());
            behaviours.Behaviours.Add(new CrosshairBehaviour());
            return behaviours;
        }

        /// <summary>
        /// Creates a single (data/chart) series to be added to the SeriesCollection
        /// that is used by the chart in the profile view
        /// </summary>
        private IChartSeries CreateSeries(Color lineColor, IDataSeries dataSeries)
        {
            // Create the style to use (Sytle is only used in the DiscontinuousLineSeries)
            var normalStyle = new Style(typeof (DiscontinuousLineSeries));
            normalStyle.Setters.Add(new Setter(LineSeries.LineStrokeProperty, new SolidColorBrush(lineColor)));

            var series = new DiscontinuousLineSeries
            {
                NullHandlingMode = NullHandlingMode.ShowNothingAfterGap,
                NullHandlingStyle = Application.Current.Resources["NullHandlingStyle"] as Style,
                NormalStyle = normalStyle,
                DataSeries = dataSeries
            };

            return series;
        }

        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            Osprey.Common.Log.Silverlight.Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        public void ShowErrorWindow(Exception e)
        {
            Osprey.Common.Log.Silverlight.Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
        #endregion Functions

        #region Properties

        public string Chart1Title
        {
            get { return ApplicationStrings.EventProfileCycleOrBlockTwoChartViewModel_ChartTitle1; }
        }

        public string Chart2Title
        {
            get { return ApplicationStrings.EventProfileCycleOrBlockTwoChartViewModel_ChartTitle2; }
        }

        public string XAxis1Title { get; private set; }

        public string XAxis2Title { get; private set; }

        public string YAxis1Title { get; private set; }

        public string YAxis2Title { get; private set; }

        public IBehaviour ChartBehaviour1 {
            get {
                return _chartBehaviour1;
            }
            private set {
                if (_chartBehaviour1 != value) {
                    _chartBehaviour1 = value;
                    NotifyOfPropertyChange(() => ChartBehaviour1);
                }
            }
        }

        public IBehaviour ChartBehaviour2
        {
            get {
                return _chartBehaviour2;
            }
            private set {
                if (_chartBehaviour2 != value) {
                    _chartBehaviour2 = value;
                    NotifyOfPropertyChange(() => ChartBehaviour2);
                }
            }
        }

        public SeriesCollection<IChartSeries> Chart1Series { get; private set; }

        public SeriesCollection<IChartSeries> Chart2Series { get; private set; }

        private IBehaviour _chartBehaviour1, _chartBehaviour2;

        #endregion Properties
    }
}
