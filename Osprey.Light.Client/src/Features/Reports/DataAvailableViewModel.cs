/*
 * Shows when a meter point has trend data and when its monitors were active. Once a meter point is
 * picked in a combo box, LoadDataAvailable copies the chosen date range into the query fields and
 * the visible timeline range. It then starts two web service results, one for trend spans and one
 * for monitor-active spans. Each result's callback checks a load counter captured when the result
 * was built, so replies from an older load are ignored. Accepted replies replace the raw span
 * lists and rebuild the bound timeline collections, and errors go to ErrorHelper.ShowErrorDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Framework;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Features.MeterPoints;

namespace Osprey.Light.Client.Features.Reports
{
    /// <summary>
    /// With CreationPolicy.Shared, MEF hands out one instance, so the selection, dates and loaded
    /// items persist for as long as the container keeps it.
    /// </summary>
    [Export("DataAvailable.Detail", typeof(DataAvailableViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DataAvailableViewModel : Screen
    {
        /// <summary>
        /// Set only by SetSelectedMeterPoint; while it is null, LoadDataAvailable does nothing.
        /// </summary>
        private MeterPoint SelectedMeterPoint;
        private DateTime _startDate;
        private DateTime _endDate;
        private DateTime _visibleStartDate;
        private DateTime _visibleEndDate;
        /// <summary>
        /// Snapshot of the selected meter point's Id taken in LoadDataAvailable; the service
        /// lambdas read this field, not SelectedMeterPoint.
        /// </summary>
        private int _meterpointID;
        /// <summary>
        /// Incremented once per load. Say load A captures 1 and load B captures 2. When A's reply
        /// arrives, this field is 2, so A's callback is skipped.
        /// </summary>
        private int _loadVersion;
        private DateTime _selectedStartDate;
        private DateTime _selectedEndDate;

        [ImportingConstructor]
        public DataAvailableViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry)
        {
            _timeLineItems = new BindableCollection<TrendDataAvailableSpan>();
            _monitorLineItems = new BindableCollection<MeterMonitorActiveSpan>();

            TimeLineItems = new BindableCollection<TimelineItem>();
            MonitorLineItems = new BindableCollection<TimelineItem>();

            // The default range covers seven whole days ending at tomorrow's midnight. On day 10,
            // for example, it runs from day 4 at 00:00 to day 11 at 00:00, so today is included.
            SelectedStartDate = DateTime.Today.AddDays(-6);
            SelectedEndDate = DateTime.Today.AddDays(1);

            // The query range and visible range start equal to the selection, so the timeline
            // shows the same window before the first load.
            StartDate = SelectedStartDate;
            EndDate = SelectedEndDate;
            VisibleStartDate = StartDate;
            VisibleEndDate = EndDate;

            DisplayName = "Available Data";
            MeterPointRegistry = meterPointRegistry;
        }

        public MeterPointRegistry MeterPointRegistry { get; set; }

        /// <summary>
        /// Bound to the date pickers. It reaches the query only when LoadDataAvailable copies it
        /// into StartDate, so editing it alone does not start a new request.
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
        /// Its backing field _startDate is what the service lambdas send as the start of the query
        /// range.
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
        /// Window the timeline displays; LoadDataAvailable resets it to the selected range on each
        /// load.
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
        /// Bound collections; the completion callbacks clear and refill them on each accepted
        /// reply.
        /// </summary>
        public BindableCollection<TimelineItem> TimeLineItems { get; set; }
        public BindableCollection<TimelineItem> MonitorLineItems { get; set; }

        /// <summary>
        /// Holds the raw spans from the last accepted reply, which the callbacks convert into
        /// TimelineItem objects.
        /// </summary>
        private BindableCollection<TrendDataAvailableSpan> _timeLineItems { get; set; }
        private BindableCollection<MeterMonitorActiveSpan> _monitorLineItems { get; set; }

        public void LoadDataAvailable()
        {
            if (SelectedMeterPoint != null)
            {
                _meterpointID = SelectedMeterPoint.Id;
                // Incremented before either result is built, so both capture the new version and
                // any reply still pending from an earlier load fails the version check.
                _loadVersion++;

                // The fields are set before BeginExecute, so the service lambdas query the newly
                // selected range.
                StartDate = SelectedStartDate;
                EndDate = SelectedEndDate;
                VisibleStartDate = SelectedStartDate;
                VisibleEndDate = SelectedEndDate;
            
                // run both of these in parallel
                var coroutine1 = GetTrendDataAvailableSpansCoroutine();
                var coroutine2 = GetMonitorActiveSpansCoroutine();

                // Each result gets its own enumerator, so the two requests run independently and
                // neither waits for the other to finish.
                Coroutine.BeginExecute(new List<IResult>{coroutine1}.GetEnumerator());
                Coroutine.BeginExecute(new List<IResult>{coroutine2}.GetEnumerator());
            }

        }

        public void dateToChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Any exception raised while locating or casting the view is caught and shown in
                // the error dialog.
                var view = (DataAvailableView)(object)ViewLocator.LocateForModel(this, null, null);

            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
            }
        }

        public void dateFromChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Any exception raised while locating or casting the view is caught and shown in
                // the error dialog, as in dateToChanged.
                var view = (DataAvailableView)(object)ViewLocator.LocateForModel(this, null, null);

            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
            }
        }
        public void SetSelectedMeterPoint(object source, SelectionChangedEventArgs eventArgs)
        {
            try
            {
                // A source that is not a RadComboBox, or an item that is not a MeterPoint, throws
                // and opens the dialog. A null SelectedItem casts to null, which makes
                // LoadDataAvailable a no-op.
                SelectedMeterPoint = (MeterPoint)((RadComboBox)source).SelectedItem;

            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
            }
        }

        private IResult GetTrendDataAvailableSpansCoroutine()
        {
            IResult result;

            try
            {

                // The version is copied into a local so the callback closure keeps this load's
                // value. A closure over the field would read the current value and always match.
                int loadVersion = _loadVersion;
                result = new WebServiceResult<List<TrendDataAvailableSpan>>(
                service => service.GetTrendDataAvailableSpans(_meterpointID, _startDate, _endDate),
                e => { if (loadVersion == _loadVersion) OnGetTrendDataAvailableSpansCompleted(e); });
            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
                // If building the result throws, the dialog is shown and null is returned in place
                // of a result.
                return null;
            }
            
            return result;
        }

        private void OnGetTrendDataAvailableSpansCompleted(AsyncCompletedEventArgs<List<TrendDataAvailableSpan>> e)
        {
            // A cancelled call, or one that returns null with no error, changes nothing, so the
            // previous items stay on screen. A call that ends with an error opens the dialog.
            if (!e.Cancelled && e.Error == null && e.Result != null)
            {
                // Both lists are cleared before the refill so spans missing from the new reply
                // disappear from the timeline.
                _timeLineItems.Clear();
                TimeLineItems.Clear();
                _timeLineItems.AddRange(e.Result);
                foreach (TrendDataAvailableSpan t in _timeLineItems)
                {
                    // Table IDs 1 to 7 each map to a fixed group name. A span with any other ID
                    // stays in _timeLineItems but produces no timeline item.
                    switch (t.TrendParameterTableID)
                    {
                        case 1:
                            TimeLineItems.Add(new TimelineItem()
                            {
                                TableId = t.TrendParameterTableID,
                                GroupName = "Ten Minute Trends",
                                Date = t.StartDate,
                                Duration = t.Duration,
                            });
                            break;
                        case 2:
                            TimeLineItems.Add(new TimelineItem()
                            {
                                TableId = t.TrendParameterTableID,
                                GroupName = "Ten Second Frequency Trend",
                                Date = t.StartDate,
                                Duration = t.Duration,
                            });
                            break;
                        case 3:
                            TimeLineItems.Add(new TimelineItem()
                            {
                                TableId = t.TrendParameterTableID,
                                GroupName = "Three Second Trends",
                                Date = t.StartDate,
                                Duration = t.Duration,
                            });
                            break;
                        case 4:
                            TimeLineItems.Add(new TimelineItem()
                            {
                                TableId = t.TrendParameterTableID,
                                GroupName = "Variable Trends",
                                Date = t.StartDate,
                                Duration = t.Duration,
                            });
                            break;
                        case 5:
                            TimeLineItems.Add(new TimelineItem()
                            {
                                TableId = t.TrendParameterTableID,
                                GroupName = "Ten Minute Harmonic Trends",
                                Date = t.StartDate,
                                Duration = t.Duration,
                            });
                            break;
                        case 6:
                            TimeLineItems.Add(new TimelineItem()
                            {
                                TableId = t.TrendParameterTableID,
                                GroupName = "Three Second Harmonic Trends",
                                Date = t.StartDate,
                                Duration = t.Duration,
                            });
                            break;
                        case 7:
                            TimeLineItems.Add(new TimelineItem()
                            {
                                TableId = t.TrendParameterTableID,
                                GroupName = "Variable Harmonic Trends",
                                Date = t.StartDate,
                                Duration = t.Duration,
                            });
                            break;
                    }
                }
            }
            else if (e.Error != null)
            {
                ErrorHelper.ShowErrorDialog(e.Error);
            }
        }

        /// <summary>
        /// Same pattern as the trend coroutine: it captures the version locally and reads
        /// _meterpointID, _startDate and _endDate when the service call runs.
        /// </summary>
        private IResult GetMonitorActiveSpansCoroutine()
        {
            IResult result;

            try
            {

                int loadVersion = _loadVersion;
                result = new WebServiceResult<List<MeterMonitorActiveSpan>>(
                service => service.GetMonitorActivePeriods(_meterpointID, _startDate, _endDate),
                e => { if (loadVersion == _loadVersion) OnGetMonitorActiveSpansCompleted(e); });
            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
                return null;
            }

            return result;
        }

        private void OnGetMonitorActiveSpansCompleted(AsyncCompletedEventArgs<List<MeterMonitorActiveSpan>> e)
        {
            // This follows the same rules as the trend callback: the items are replaced only on a
            // non-null, uncancelled result. An error opens the dialog.
            if (!e.Cancelled && e.Error == null && e.Result != null)
            {
                _monitorLineItems.Clear();
                MonitorLineItems.Clear();
                _monitorLineItems.AddRange(e.Result);
                foreach (MeterMonitorActiveSpan t in _monitorLineItems)
                {
                    // Monitor spans are grouped by their MonitorDescription. TableId is left at 0,
                    // so their tooltips include seconds.
                    MonitorLineItems.Add(new TimelineItem()
                    {
                        GroupName = t.MonitorDescription,
                        Date = t.StartDate,
                        Duration = t.Duration
                    });
                }
            }
            else if (e.Error != null)
            {
                ErrorHelper.ShowErrorDialog(e.Error);
            }
        }

        /// <summary>
        /// Row in the timeline, with a start, a length and a group name. EndDate is derived: a Date
        /// of 08:00 with a Duration of 1.5 days gives 20:00 on the next day.
        /// </summary>
        public class TimelineItem
        {
            public TimeSpan Duration { get; set; }
            public DateTime Date { get; set; }
            public DateTime EndDate { get { return Date.Add(Duration); } }
            public string GroupName { get; set; }
            public string Tooltip
            {
                get
                {
                    string s = "{0} - {1} [{2} Days]";
                    // Only table 1 drops seconds from both times. For example, a 36-hour span on
                    // table 1 shows start and end to the minute followed by "[1.5 Days]". The N1
                    // format follows the current culture's number formatting.
                    if (this.TableId == 1) // 10min trends, no seconds
                        return String.Format(s, Date.ToString("yyyy-MM-dd HH:mm"), EndDate.ToString("yyyy-MM-dd HH:mm"), Duration.TotalDays.ToString("N1"));
                    else
                        return String.Format(s, Date.ToString("yyyy-MM-dd HH:mm:ss"), EndDate.ToString("yyyy-MM-dd HH:mm:ss"), Duration.TotalDays.ToString("N1"));
                }
            }
            public int TableId { get; set; }
        }
    }
}
