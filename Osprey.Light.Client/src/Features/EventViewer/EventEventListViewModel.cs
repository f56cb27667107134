/*
 * Backs the event list part of the event viewer. When the event summary hands it a new list of
 * classified events, it loads sixth-cycle data points for the events that have them and gives each
 * event a window of those points before exposing the list. A change in search criteria stores the
 * meter point used for those data requests and switches the class and residual voltage columns on
 * or off. Selection flows both ways: choosing an item publishes an EventSelectedMessage, while a
 * selection arriving through the base class only updates the field and raises change notification.
 * Web service calls run as Caliburn.Micro IResult coroutines, each step waiting for the previous
 * reply.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Generic;

using System.Linq.Expressions;
using System.ComponentModel;

using Osprey.Common.Interfaces.Services;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Log.Silverlight;

using Caliburn.Micro;

using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// The shared creation policy makes one instance serve every importer of this type.
    /// </summary>
    [Export(typeof(EventEventListViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class EventEventListViewModel : EventSummaryViewPart
    {
        /// <summary>
        /// Set from the search criteria; while it is null, EnrichAsync requests no sixth-cycle
        /// data, so events get empty windows.
        /// </summary>
        private MeterPoint _meterPoint;
        private DateTime _periodEndLocal;
        private DateTime _periodStartLocal;
        private ClassifiedEventViewModel _selectedEvent;
        private ShellViewModel _shellViewModel;

        [ImportingConstructor]
        public EventEventListViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // Resolved from the IoC container once; ShowDetail relies on the shell being a
            // ShellViewModel.
            _shellViewModel = IoC.Get<IOspreyShell>() as ShellViewModel;
        }

        public ClassifiedEventViewModel SelectedItem
        {
            get
            {
                return _selectedEvent;
            }
            // Publishes EventSelectedMessage only when the value actually changes, so assigning
            // the same item twice sends one message; the setter raises no property change itself.
            set
            {
                if (_selectedEvent != value)
                {
                    _selectedEvent = value;

                    EventAggregator.Publish(new EventSelectedMessage(_selectedEvent));
                }
            }
        }

        private bool _displayEventClassColumn = true;
        /// <summary>
        /// Raises change notification on every set; OnEventSearchCriteriaChanged sets it from the
        /// classification standard.
        /// </summary>
        public bool DisplayEventClassColumn
        {
            get
            {
                return _displayEventClassColumn;
            }
            set
            {
                _displayEventClassColumn = value;
                NotifyOfPropertyChange(() => DisplayEventClassColumn);
            }
        }

        private bool _residualVoltageColumn = true;
        public bool ResidualVoltageColumn
        {
            get
            {
                return _residualVoltageColumn;
            }
            set
            {
                _residualVoltageColumn = value;
                NotifyOfPropertyChange(() => ResidualVoltageColumn);
            }
        }

        #region Methods

        /// <summary>
        /// Going through SelectedItem lets other parts receive the EventSelectedMessage before the
        /// shell switches to the event details.
        /// </summary>
        public void ShowDetail(ClassifiedEventViewModel classifiedEventVM)
        {
            SelectedItem = classifiedEventVM;

            _shellViewModel.ShowEventDetails();
        }

        /// <summary>
        /// Appends points from the first one at or after startTimestampUtc through
        /// stopTimestampUtc, and depends on source being in ascending time order because it quits
        /// at the first point at or past the stop time. For points at 0, 1, 2, 3 and 4 s with start
        /// 1 and stop 3, it appends 1, 2 and 3.
        /// </summary>
        static void SelectDataPoints(DateTime startTimestampUtc,
            DateTime stopTimestampUtc,
            IList<SixthCycleDataPoint> source,
            IList<SixthCycleDataPoint> destination)
        {
            try
            {
                bool isSelecting = false;
                for (int i = 0; i < source.Count; i++)
                {
                    SixthCycleDataPoint queryPoint = source[i];

                    if (isSelecting)
                    {
                        if (queryPoint.MeasurementTimestampUtc <= stopTimestampUtc)
                            destination.Add(queryPoint);

                        if (queryPoint.MeasurementTimestampUtc >= stopTimestampUtc)
                            break;
                    }
                    else
                    {
                        //fist one selected
                        if (queryPoint.MeasurementTimestampUtc >= startTimestampUtc)
                        {
                            destination.Add(queryPoint);
                            isSelecting = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //don't call HandleError as we are  not on main UI thread
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        /// <summary>
        /// Makes the same selection as SelectDataPoints but returns it as a new list; on failure it
        /// shows the error dialog and returns null.
        /// </summary>
        static IList<SixthCycleDataPoint> SelectWindow(DateTime startTimestampUtc,
            DateTime stopTimestampUtc,
            IList<SixthCycleDataPoint> source)
        {
            try
            {
                var destination = new List<SixthCycleDataPoint>();

                bool isSelecting = false;
                for (int i = 0; i < source.Count; i++)
                {
                    SixthCycleDataPoint queryPoint = source[i];

                    if (isSelecting)
                    {
                        if (queryPoint.MeasurementTimestampUtc <= stopTimestampUtc)
                            destination.Add(queryPoint);

                        if (queryPoint.MeasurementTimestampUtc >= stopTimestampUtc)
                            break;
                    }
                    else
                    {
                        //fist one selected
                        if (queryPoint.MeasurementTimestampUtc >= startTimestampUtc)
                        {
                            destination.Add(queryPoint);
                            isSelecting = true;
                        }
                    }
                }

                return destination;

            }
            catch (Exception e)
            {
                //don't call HandleError as we are  not on main UI thread
                ErrorHelper.ShowErrorDialog(e);
                return null;
            }
        }

        /// <summary>
        /// Coroutine started by OnClassifiedEventsChanged: it fetches metering configs, pages
        /// through sixth-cycle data, assigns each qualifying event its window of points, and only
        /// then publishes the list as ClassifiedEvents. Any failed call ends it early, so
        /// ClassifiedEvents keeps its earlier value.
        /// </summary>
        private IEnumerable<IResult> EnrichAsync(IList<ClassifiedEventViewModel> events)
        {
            var classifiedEvents = events.Where(e => e.ContainsSixthCycleData).ToList();

            IEnumerable<int> configIds = classifiedEvents.Select(e => e.Value.MeteringConfigId).Distinct();

            IDictionary<int,MeteringConfigExt> idToConfigMap = null;

            bool isOK = false;

            // The completion callback runs before the coroutine resumes, so isOK holds this call's
            // outcome at the check below.
            yield return new WebServiceResult<List<MeteringConfigExt>>(
                s => s.ListMeteringConfigForIds(configIds.ToArray()),
                e =>
                {
                    isOK = EnsureExecuteOK(e);
                    idToConfigMap = isOK ? e.Result.ToDictionary(c => c.MeteringConfigID) : null;
                });

            if (!isOK)
                yield break;

            var sixthCycleData = new List<SixthCycleDataPoint>();
            if (classifiedEvents.Count > 0)
            {
                // The request spans one minute either side of the earliest and latest qualifying
                // event, converted to UTC: events at 10:00 and 10:05 local ask for 09:59 to 10:06.
                DateTime periodStart = events.Where(x => x.ContainsSixthCycleData).
                    Min(x => x.MeasurementTimestampLocal).AddMinutes(-1).ToUniversalTime();
                DateTime periodEnd = events.Where(x => x.ContainsSixthCycleData).
                    Max(x => x.MeasurementTimestampLocal).AddMinutes(1).ToUniversalTime();
                bool hasMoreData = true;

                // Each reply moves periodStart to the last returned timestamp, so the next request
                // continues from there. A reply with one point or none ends paging, and so does a
                // failed call.
                while (hasMoreData && isOK && _meterPoint != null)
                {
                    yield return new WebServiceResult<List<SixthCycleDataPoint>>(
                        s => s.ListSixthCycleData(_meterPoint.Id, periodStart, periodEnd),
                        e =>
                        {
                            isOK = EnsureExecuteOK(e);
                            if (isOK)
                            {
                                sixthCycleData.AddRange(e.Result);
                                int count = e.Result.Count;
                                hasMoreData = (count > 1);
                                if (count > 0)
                                {
                                    periodStart = e.Result[count - 1].MeasurementTimestampUtc;
                                }
                            }
                        });
                }
            }

            if (!isOK)
                yield break;

            const int S57MonitorId = 57;
            foreach (ClassifiedEventViewModel classifiedEvent in classifiedEvents)
            {
                ClassifiedEvent classEvent = classifiedEvent.Value;
                // Events whose MonitorId equals S57MonitorId always get one continuous window;
                // other events get one only when StartStopWindowOverlap is true.
                bool isExactTimestash = (classEvent.MonitorId == S57MonitorId) ? true : classEvent.StartStopWindowOverlap.Value;
                DateTime preStartTimestampUtc = classEvent.PreStartTimestampUtc.Value;
                DateTime postStartTimestampUtc = classEvent.PostStartTimestampUtc.Value;
                DateTime preStopTimestampUtc = classEvent.PreStopTimestampUtc.Value;
                DateTime postStopTimestampUtc = classEvent.PostStopTimestampUtc.Value;
                DateTime stopTimestampUtc = postStartTimestampUtc;
                // A single window runs from pre-start to post-stop when post-stop is the later
                // time, and otherwise to post-start.
                if (isExactTimestash && (postStartTimestampUtc < postStopTimestampUtc))
                {
                    stopTimestampUtc = postStopTimestampUtc;
                }

                var startStopWindow = new List<SixthCycleDataPoint>();
                SelectDataPoints(preStartTimestampUtc, stopTimestampUtc, sixthCycleData, startStopWindow);
                // Two separate windows are joined by a null entry between them, so code reading
                // SixCycleDataPoints must accept null as a separator.
                if (!isExactTimestash)
                {
                    startStopWindow.Add(null);
                    SelectDataPoints(preStopTimestampUtc, postStopTimestampUtc, sixthCycleData, startStopWindow);
                }

                classifiedEvent.SixCycleDataPoints = startStopWindow;
            }

            // Assigned only once every event has its points; HasItems on the grandparent
            // EventViewerViewModel is then refreshed from the new list.
            ClassifiedEvents = events;

            ((this.Parent as EventSummaryViewModel).Parent as EventViewerViewModel).HasItems =
                ClassifiedEvents != null && ClassifiedEvents.Any();                
        }

        /// <summary>
        /// When the async call failed, it logs the error, shows it and returns false; callers use
        /// that result to stop their coroutine.
        /// </summary>
        private bool EnsureExecuteOK(AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                HandleError(e.Error);
                return false;
            }
            return true;
        }

        private void HandleError(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }

        #endregion

        #region EventSummaryViewPart overriding methods
        
        protected override void OnClassifiedEventsChanged(IList<ClassifiedEventViewModel> events)
        {
            // An empty list needs no data, so it is published at once without running EnrichAsync.
            if (events.Count == 0)
            {
                ClassifiedEvents = events;
            }
            else
            {
                // ClassifiedEvents keeps its earlier value until EnrichAsync finishes, and
                // EnrichAsync sets HasItems again at its end.
                this.Run(EnrichAsync(events));
            }

            ((this.Parent as EventSummaryViewModel).Parent as EventViewerViewModel).HasItems =
                ClassifiedEvents != null && ClassifiedEvents.Any();
        }

        protected override void OnEventSearchCriteriaChanged(EventSearchCriteria e)
        {
            _meterPoint = e.MeterPoint;
            _periodStartLocal = e.PeriodStartLocal;
            _periodEndLocal = e.PeriodEndLocal;

            // With no classification standard the column flags stay as they were; otherwise both
            // columns show unless the standard type is Unclassified.
            if ((object)e.ClassificationStandard != null) {
                int showMe = e.ClassificationStandard.Type == ClassificationStandardType.Unclassified ? 0 : 1;
                ResidualVoltageColumn = showMe != 0;
                bool showClass = showMe != 0;
                DisplayEventClassColumn = showClass;
            }
        }

        protected override void OnSelectedEventChanged(ClassifiedEventViewModel selectedEvent)
        {
            try
            {
                // Writes the field instead of SelectedItem, so a selection that came from the base
                // class publishes no EventSelectedMessage.
                _selectedEvent = selectedEvent;

                NotifyOfPropertyChange(() => SelectedItem);
            }
            catch (Exception e)
            {
                HandleError(e);
            }
        }

        #endregion EventSummaryViewPart overriding methods
    }
}
