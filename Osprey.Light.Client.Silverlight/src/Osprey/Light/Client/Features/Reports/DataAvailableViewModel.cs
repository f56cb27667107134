/*
 * Shows two timelines for one meter point over a chosen date range: spans where trend data exists,
 * grouped by trend table, and spans where monitors were active. The user picks a meter point
 * through SetSelectedMeterPoint and edits the Selected dates. LoadDataAvailable commits those
 * dates, increments a load counter, and starts two independent web service calls as Caliburn
 * coroutines. Each completion handler compares the counter value captured when its request was
 * built with the current one, so it ignores replies from older loads. When the values match, the
 * handler rebuilds its raw collection and its display collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Reports
{
    /// <summary>
    /// MEF exports this under a named contract, and NonShared gives each import its own instance,
    /// so the load counter and collections belong to one screen.
    /// </summary>
    [Export("DataAvailable.Detail", typeof(DataAvailableViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DataAvailableViewModel : Screen
    {

        #region Startup

        [ImportingConstructor]
        public DataAvailableViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry)
        {
            _timeLineItems = new BindableCollection<TrendDataAvailableSpan>();
            _monitorLineItems = new BindableCollection<MeterMonitorActiveSpan>();
            TimeLineItems = new BindableCollection<TimelineItem>();
            MonitorLineItems = new BindableCollection<TimelineItem>();

            // The default range runs from midnight six days ago to midnight tomorrow, which is
            // seven full days including today. For example, if today is the 10th, the range is 4th
            // 00:00 to 11th 00:00. The committed and visible ranges start equal to it.
            SelectedStartDate = DateTime.Today.AddDays(-6);
            SelectedEndDate = DateTime.Today.AddDays(1);
            StartDate = SelectedStartDate;
            EndDate = SelectedEndDate;
            VisibleStartDate = StartDate;
            VisibleEndDate = EndDate;
            DisplayName = "Available Data";
            MeterPointRegistry = meterPointRegistry;
        }

        #endregion

        #region Bindings
        public MeterPointRegistry MeterPointRegistry { get; set; }
        /// <summary>
        /// Only SetSelectedMeterPoint sets this. LoadDataAvailable does nothing while it is null.
        /// </summary>
        private MeterPoint SelectedMeterPoint;
        private DateTime _startDate;
        private DateTime _endDate;
        private DateTime _visibleStartDate;
        private DateTime _visibleEndDate;
        /// <summary>
        /// The request lambdas read this field, _startDate and _endDate when the coroutine issues
        /// the call, not when the result object is built.
        /// </summary>
        private int _meterpointID;
        /// <summary>
        /// LoadDataAvailable increments this on every load. Each request captures the value, so a
        /// slow reply to an earlier load cannot overwrite timelines from a later one.
        /// </summary>
        private int _loadVersion;
        // Start and End dates as selected by User before submit is clicked
        private DateTime _selectedStartDate;
        private DateTime _selectedEndDate;

        /// <summary>
        /// Editing the Selected dates never reloads anything. They take effect only when
        /// LoadDataAvailable copies them into StartDate and EndDate.
        /// </summary>
        public DateTime SelectedStartDate
        {
            get { return _selectedStartDate; }
            set
            {
                _selectedStartDate = value;
                NotifyOfPropertyChange(() => SelectedStartDate);
            }
        }

        public DateTime SelectedEndDate
        {
            get { return _selectedEndDate; }
            set
            {
                _selectedEndDate = value;
                NotifyOfPropertyChange(() => SelectedEndDate);
            }
        }

        /// <summary>
        /// Holds the range of the most recent load, which is the range the service calls ask for.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyOfPropertyChange(() => StartDate);
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyOfPropertyChange(() => EndDate);
            }
        }

        /// <summary>
        /// LoadDataAvailable resets the visible range to the loaded range on every load.
        /// </summary>
        public DateTime VisibleStartDate
        {
            get { return _visibleStartDate; }
            set
            {
                _visibleStartDate = value;
                NotifyOfPropertyChange(() => VisibleStartDate);
            }
        }

        public DateTime VisibleEndDate
        {
            get { return _visibleEndDate; }
            set
            {
                _visibleEndDate = value;
                NotifyOfPropertyChange(() => VisibleEndDate);
            }
        }
        /// <summary>
        /// Display rows bound to the two timelines, which the completion handlers rebuild.
        /// </summary>
        public BindableCollection<TimelineItem> TimeLineItems { get; set; }
        public BindableCollection<TimelineItem> MonitorLineItems { get; set; }
        /// <summary>
        /// Raw service results, which are kept alongside the display rows built from them.
        /// </summary>
        private BindableCollection<TrendDataAvailableSpan> _timeLineItems { get; set; }
        private BindableCollection<MeterMonitorActiveSpan> _monitorLineItems { get; set; }
        #endregion

        #region Commands
        public void LoadDataAvailable()
        {
            if (SelectedMeterPoint != null)
            {
                //Check the meterpoint
                _meterpointID = SelectedMeterPoint.Id;
                // The counter must be incremented before the coroutines start. Otherwise the
                // requests would capture the old value, and replies from the previous load would
                // still be accepted.
                _loadVersion++;
                //Set the actual meterpoint dates to those requested
                StartDate = SelectedStartDate;
                EndDate = SelectedEndDate;
                //Set the visible dates to the same to start off with
                VisibleStartDate = SelectedStartDate;
                VisibleEndDate = SelectedEndDate;

                // The two calls run independently, so either timeline may refresh first, and a
                // failure in one leaves the other unaffected.
                Coroutine.BeginExecute(new List<IResult> { GetTrendDataAvailableSpansCoroutine() }.GetEnumerator());
                Coroutine.BeginExecute(new List<IResult> { GetMonitorActiveSpansCoroutine() }.GetEnumerator());
            }
                
        }

        #endregion
        #region Date controls
        /// <summary>
        /// Locates the view for this model inside a try and shows any exception in an error dialog.
        /// Neither date handler reads or changes a date.
        /// </summary>
        public void dateToChanged(object sender, SelectionChangedEventArgs e)
        {
            DataAvailableView _dataAvailableView;
            try { _dataAvailableView = (DataAvailableView)ViewLocator.LocateForModel(this, null, null); }
            catch (Exception ex) { ErrorHelper.ShowErrorDialog(ex); }
        }

        public void dateFromChanged(object sender, SelectionChangedEventArgs e)
        {
            DataAvailableView _dataAvailableView;
            try { _dataAvailableView = (DataAvailableView)ViewLocator.LocateForModel(this, null, null); }
            catch (Exception ex) { ErrorHelper.ShowErrorDialog(ex); }
        }
        #endregion

        /// <summary>
        /// The source must be a RadComboBox. If the cast throws, an error dialog appears and the
        /// previous selection is kept. A null SelectedItem clears the selection, which disables
        /// loading. Selecting a meter point does not start a load.
        /// </summary>
        public void SetSelectedMeterPoint(Object source,SelectionChangedEventArgs eventArgs)
        {
            try { SelectedMeterPoint = (MeterPoint)((RadComboBox)source).SelectedItem; }
            catch (Exception ex) { ErrorHelper.ShowErrorDialog(ex); }
        }

        #region Trend Data
        private IResult GetTrendDataAvailableSpansCoroutine()
        {
            try
            {
                // Captured per request and compared inside the callback when the reply arrives.
                int loadVersion = _loadVersion;
                return new WebServiceResult<MeterPointTrendsServiceClient, GetTrendDataAvailableSpansCompletedEventArgs>(
                    a => a.GetTrendDataAvailableSpansAsync(_meterpointID, _startDate, _endDate),
                         e => { if (loadVersion == _loadVersion) OnGetTrendDataAvailableSpansCompleted(e); }
                );

            }
            catch (Exception ex)
            {
                // Only failures while building the result object are caught here. Errors from the
                // call itself arrive through the completion arguments.
                ErrorHelper.ShowErrorDialog(ex);
            }
            return null;
        }

        /// <summary>
        /// A cancelled call or a null result leaves the previous timeline in place. A call that
        /// ends with an error shows that error.
        /// </summary>
        private void OnGetTrendDataAvailableSpansCompleted(GetTrendDataAvailableSpansCompletedEventArgs e)
        {
            // On success both collections are cleared before they are refilled, so an empty result
            // empties the timeline.
            if (!e.Cancelled && e.Error == null && e.Result != null)
            {
                //Create a new Collection of DataAvailableSpan objects
                _timeLineItems.Clear();
                TimeLineItems.Clear();

                //Load the new object with data
                _timeLineItems.AddRange(e.Result);

                //Arrange data for Layout:
                foreach (var TrendDataAvailableSpan in _timeLineItems)
                {
                    //Organise Trends by TableID
                    switch (TrendDataAvailableSpan.TrendParameterTableID)
                    {
                        // Table IDs 1 to 7 each map to a group row. A span with any other ID stays
                        // in _timeLineItems but gets no display row. For example, a span with ID 3
                        // starting at 08:00 and lasting one day appears under "Three Second
                        // Trends".
                        case 1:
                            TimeLineItems.Add(new TimelineItem { TableId = TrendDataAvailableSpan.TrendParameterTableID, GroupName = "Ten Minute Trends", Date = TrendDataAvailableSpan.StartDate, Duration = TrendDataAvailableSpan.Duration });

                            break;
                        case 2:
                            TimeLineItems.Add(new TimelineItem { TableId = TrendDataAvailableSpan.TrendParameterTableID, GroupName = "Ten Second Frequency Trend", Date = TrendDataAvailableSpan.StartDate, Duration = TrendDataAvailableSpan.Duration });

                            break;
                        case 3:
                            TimeLineItems.Add(new TimelineItem { TableId = TrendDataAvailableSpan.TrendParameterTableID, GroupName = "Three Second Trends", Date = TrendDataAvailableSpan.StartDate, Duration = TrendDataAvailableSpan.Duration });

                            break;
                        case 4:
                            TimeLineItems.Add(new TimelineItem { TableId = TrendDataAvailableSpan.TrendParameterTableID, GroupName = "Variable Trends", Date = TrendDataAvailableSpan.StartDate, Duration = TrendDataAvailableSpan.Duration });

                            break;
                        case 5:
                            TimeLineItems.Add(new TimelineItem { TableId = TrendDataAvailableSpan.TrendParameterTableID, GroupName = "Ten Minute Harmonic Trends", Date = TrendDataAvailableSpan.StartDate, Duration = TrendDataAvailableSpan.Duration });

                            break;
                        case 6:
                            TimeLineItems.Add(new TimelineItem { TableId = TrendDataAvailableSpan.TrendParameterTableID, GroupName = "Three Second Harmonic Trends", Date = TrendDataAvailableSpan.StartDate, Duration = TrendDataAvailableSpan.Duration });

                            break;
                        case 7:
                            TimeLineItems.Add(new TimelineItem { TableId = TrendDataAvailableSpan.TrendParameterTableID, GroupName = "Variable Harmonic Trends", Date = TrendDataAvailableSpan.StartDate, Duration = TrendDataAvailableSpan.Duration });

                            break;

                    }
                }
            }
            else if (e.Error != null)
            {
                ErrorHelper.ShowErrorDialog(e.Error);
            }
        }
        #endregion
        #region Monitor Data
        private IResult GetMonitorActiveSpansCoroutine()
        {
            try
            {
                int loadVersion = _loadVersion;
                return new WebServiceResult<MeterMonitorsServiceClient, GetMonitorActivePeriodsCompletedEventArgs>(
                    a => a.GetMonitorActivePeriodsAsync(_meterpointID, _startDate, _endDate),
                         e => { if (loadVersion == _loadVersion) OnGetMonitorActiveSpansCompleted(e); }
                );

            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
            return null;
        }

        /// <summary>
        /// Follows the same cancel, error and null rules as the trend handler.
        /// </summary>
        private void OnGetMonitorActiveSpansCompleted(GetMonitorActivePeriodsCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null && e.Result != null)
            {
                //Create a new Collection of DataAvailableSpan objects
                _monitorLineItems.Clear();
                MonitorLineItems.Clear();
                //Load the new object with data
                _monitorLineItems.AddRange(e.Result);

                //Arrange data for Layout:
                foreach (var MeterMonitorActiveSpan in _monitorLineItems)
                {
                    // Each monitor's description becomes its group row. TableId keeps its default
                    // of 0, so these tooltips use the seconds format.
                    MonitorLineItems.Add(new TimelineItem { GroupName = MeterMonitorActiveSpan.MonitorDescription, Date = MeterMonitorActiveSpan.StartDate, Duration = MeterMonitorActiveSpan.Duration });
                }
            }
            else if (e.Error != null)
            {
                ErrorHelper.ShowErrorDialog(e.Error);
            }
        }
        #endregion

        /// <summary>
        /// One bar on a timeline, with a group row, a start, a length and a tooltip.
        /// </summary>
        public class TimelineItem
        {
            public TimeSpan Duration { get; set; }
            public DateTime Date { get; set; }
            /// <summary>
            /// Computed on every read as start plus duration. For example, 08:00 plus 36 hours
            /// gives 20:00 the next day.
            /// </summary>
            public DateTime EndDate
            {
                get
                {
                    return Date.Add(Duration);
                }
            }
            public string GroupName { get; set; }
            /// <summary>
            /// Only TableId 1 formats times to the minute. All other items, including monitor items
            /// with TableId 0, show seconds. The day count has one decimal, so 36 hours shows as
            /// 1.5.
            /// </summary>
            public string Tooltip
            {
                get
                {
                    string format = "{0} - {1} [{2} Days]";
                    if (TableId == 1)
                    {
                        return string.Format(format, Date.ToString("yyyy-MM-dd HH:mm"), EndDate.ToString("yyyy-MM-dd HH:mm"), Duration.TotalDays.ToString("N1"));

                    }
                    else
                    {
                        return string.Format(format, Date.ToString("yyyy-MM-dd HH:mm:ss"), EndDate.ToString("yyyy-MM-dd HH:mm:ss"), Duration.TotalDays.ToString("N1"));
                    }
                }
            }
            public int TableId { get; set; }

        }
    }
}
