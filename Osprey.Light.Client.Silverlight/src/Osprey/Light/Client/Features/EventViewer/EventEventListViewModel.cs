using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Views;
using System.ComponentModel;
using Osprey.Common.Log.Silverlight;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// A fresh instance is created for each import, so every event summary gets its own list part
    /// and selection state.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(EventEventListViewModel))]
    public class EventEventListViewModel : EventSummaryViewPart
    {
        private MeterPoint _meterPoint;
        private DateTime _periodEndLocal;
        private DateTime _periodStartLocal;
        private ClassifiedEventViewModel _selectedEvent;
        private readonly ShellViewModel _shellViewModel;
        private bool _displayEventClassColumn = true;
        private bool _residualVoltageColumn = true;

        [ImportingConstructor]
        public EventEventListViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // The shell is resolved as the concrete ShellViewModel because ShowDetail calls
            // ShowEventDetails on it; if another IOspreyShell is registered, this field is null.
            _shellViewModel = IoC.Get<IOspreyShell>() as ShellViewModel;
        }

        /// <summary>
        /// Gets or sets the Event data item that is selected
        /// </summary>
        /// <value>The Event data item that is selected</value>
        public ClassifiedEventViewModel SelectedItem
        {
            get
            {
                return _selectedEvent;
            }
            set
            {
                // Publishing only on a real change keeps a rebind of the same item from sending a
                // repeat EventSelectedMessage.
                if (_selectedEvent != value)
                {
                    _selectedEvent = value;

                    // publish it to the message bus aggregator and perhaps other views will want to
                    // know that there is a new SelectedItem. for example, the Details view
                    EventAggregator.Publish(new EventSelectedMessage(_selectedEvent));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether display 'Event Class'column in grid
        /// </summary>
        /// <value>
        /// 	<c>true</c> if display 'Event Class' column in grid; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayEventClassColumn
        {
            get { return _displayEventClassColumn; }
            set
            {
                // notify of change
                _displayEventClassColumn = value;
                NotifyOfPropertyChange(() => DisplayEventClassColumn);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating residual voltage column's visibility in grid.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if residual voltage column's visibility in grid; otherwise, <c>false</c>.
        /// </value>
        public bool ResidualVoltageColumn
        {
            get { return _residualVoltageColumn; }
            set
            {
                // notify of change
                _residualVoltageColumn = value;
                NotifyOfPropertyChange(() => ResidualVoltageColumn);
            }
        }

        /// <summary>
        /// Shows the detail.
        /// </summary>
        /// <param name="classifiedEventVM">The classified event VM.</param>
        public void ShowDetail(ClassifiedEventViewModel classifiedEventVM)
        {
            SelectedItem = classifiedEventVM;
            _shellViewModel.ShowEventDetails();
        }

        /// <summary>
        /// Copies into destination every point from the first one at or after startTimestampUtc up
        /// to and including stopTimestampUtc; source must be sorted by MeasurementTimestampUtc for
        /// the early exit to hold.
        /// </summary>
        private static void SelectDataPoints(DateTime startTimestampUtc, DateTime stopTimestampUtc,
            IList<SixthCycleDataPoint> source, IList<SixthCycleDataPoint> destination)
        {
            try
            {
                var isWindowActive = false;
                for (var index = 0; index < source.Count; index++) {
                    var point = source[index];
                    if (isWindowActive) {
                        if (point.MeasurementTimestampUtc <= stopTimestampUtc) { destination.Add(point); }
                        // Once a point reaches the stop time the scan ends, so later points are
                        // never visited.
                        if (point.MeasurementTimestampUtc >= stopTimestampUtc) { break; }
                    }
                    else if (point.MeasurementTimestampUtc >= startTimestampUtc) {
                        destination.Add(point);
                        isWindowActive = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Returns a new list with the points from the first one at or after startTimestampUtc up
        /// to stopTimestampUtc inclusive, and the data must be in time order. With points at 0.0,
        /// 0.1, 0.2 and 0.3 s and a window of 0.05 to 0.2 s, the result is 0.1 and 0.2. An empty
        /// input gives an empty list, and a failure gives null after the dialog.
        /// </summary>
        private static IList<SixthCycleDataPoint> SelectWindow(DateTime startTimestampUtc, DateTime stopTimestampUtc,
            IList<SixthCycleDataPoint> data)
        {
            try
            {
                var result = new List<SixthCycleDataPoint>();
                var isWindowActive = false;
                for (var index = 0; index < data.Count; index++)
                {
                    SixthCycleDataPoint point = data[index];
                    if (isWindowActive) {
                        if (point.MeasurementTimestampUtc <= stopTimestampUtc) { result.Add(point); }
                        if (point.MeasurementTimestampUtc >= stopTimestampUtc) { break; }
                    }
                    else if ( point.MeasurementTimestampUtc >= startTimestampUtc )
                    {
                        result.Add(point);
                        isWindowActive = true;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
            return null;
        }

        /// <summary>
        /// Loads the sixth cycle data of the events that contain it.
        /// </summary>
        private IEnumerable<IResult> EnrichAsync(IList<ClassifiedEventViewModel> events)
        {
            // Get all the configs for those events that contain sixth cycle data
            var configIds = from e in events
                            where e.ContainsSixthCycleData
                            select e.Value.MeteringConfigId;
            // isOK is shared by every callback below and is checked after each yield, so it must
            // be set before the iterator resumes.
            bool isOK = false;
            IDictionary<int, MeteringConfigExt> idToConfigMap = null;
            // Runs as a Caliburn coroutine: each yield return waits for the WCF call to finish
            // before the next step runs.
            var op = OspreyLightWCFClient.ListMeteringConfigForIdsAsync(configIds);
            yield return op.AsResult(e => {
                                         isOK = EnsureExecuteOK(e);
                                         idToConfigMap = isOK ? e.Result.ToDictionary(c => c.MeteringConfigID) : null;
                                     });
            // If we were not successful, there is nothing more we can do
            if (!isOK) { yield break; }

            // Get all the six-cycle data associated with the events
            var eventsWithSixthCycleData = (from e in events
                                            where e.ContainsSixthCycleData
                                            orderby e.MeasurementTimestampLocal
                                            select e).ToList();
            // The events are walked in time order so that one fetched block of data can serve
            // every later event that falls inside the same period.
            var enumerator = eventsWithSixthCycleData.GetEnumerator();
            if (enumerator.MoveNext()) {
                var sixthCycleData = new List<SixthCycleDataPoint>();
                while (true) {
                    // Add one second of padding around the event
                    var periodStart = enumerator.Current.MeasurementTimestampLocal.AddSeconds(-1);
                    // The period is two seconds wide: for an event at 12:00:05 it runs from
                    // 12:00:04 to 12:00:06.
                    var periodEnd = periodStart.AddSeconds(2);
                    var configId = enumerator.Current.Value.MeteringConfigId;
                    var hasMoreData = true;
                    // The service may return the period in pages, so the fetch repeats from the
                    // last returned timestamp until a page comes back with at most one point.
                    while (hasMoreData) {
                        hasMoreData = false;
                        var op2 = OspreyLightServiceClient.ListSixthCycleDataAsync(configId, periodStart, periodEnd);
                        yield return op2.AsResult(e => {
                                                      isOK = EnsureExecuteOK(e);
                                                      if (isOK) {
                                                          sixthCycleData.AddRange(e.Result);
                                                          var resultLength = e.Result.Count;
                                                          // There may be more data, so get the next set
                                                          // from where we left off
                                                          hasMoreData = resultLength > 1;
                                                          if (resultLength > 0) {
                                                              // The next request starts at the last point's
                                                              // timestamp, converted to local time so that it
                                                              // matches periodEnd in this one query window.
                                                              periodStart = e.Result[resultLength - 1].MeasurementTimestampUtc.ToLocalTime();
                                                          }
                                                      }
                                                  });
                        if (!isOK) { yield break; }
                    }

                    // Every event that starts before periodEnd reuses the data already fetched
                    // instead of issuing a new request; the first event that starts later begins a
                    // new outer loop pass.
                    while (enumerator.Current.MeasurementTimestampLocal < periodEnd) {
                        // The whole fetched block is cut to this event's pre-start to post-stop
                        // window, and the chart view reads only that window.
                        enumerator.Current.SixCycleDataPoints = SelectWindow(enumerator.Current.Value.PreStartTimestampUtc, enumerator.Current.Value.PostStopTimestampUtc, sixthCycleData);

                        if (!enumerator.MoveNext())
                        {
                            // The iterator ends when the last event has been enriched.
                            yield break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and reports the error when the async call failed, and the caller must then
        /// stop using e.Result.
        /// </summary>
        private bool EnsureExecuteOK(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null) {
                HandleError(e.Error);
                return false;
            }
            return true;
        }

        private void HandleError(Exception e)
        {
            // Log, then show error in a dialog window
            Common.Log.Silverlight.Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }

        /// <summary>
        /// Raised when the Events collection has been set and thus CollectionViewSource should be updated
        /// </summary>
        protected override void OnClassifiedEventsChanged(IList<ClassifiedEventViewModel> events)
        {
            // An empty list is assigned at once; a non-empty list is assigned and then handed to
            // the enrichment coroutine, which fills in the sixth cycle data of its items.
            if (events.Count == 0) {
                ClassifiedEvents = events;
            }
            else {
                ClassifiedEvents = events;
                EnrichAsync(events).Run();
            }

            // Get the collection of Events (ClassifiedEventViewModel) and determine whether there are any items
            var eventSummaryViewModel = Parent as EventSummaryViewModel;

            // Find the parent. Set the HasItems accordingly so that can be bound and the data grid shown/hidden appropriately
            // ReSharper disable PossibleNullReferenceException
            var eventViewerViewModel = eventSummaryViewModel.Parent as EventViewerViewModel;
            // Set data grid to appear/disappear appropriately
            eventViewerViewModel.HasItems = ClassifiedEvents != null && ClassifiedEvents.Any();

        }

        /// <summary>
        /// Raised when the EventSearchCriteria changes
        /// </summary>
        /// <note>
        /// When the Search criteria changes, we need to know the following from it:
        /// 	- Period Used To Search - Start/End dates
        /// 	- Classification Standard Name
        ///   - Meter Point Unique Key (so that we can show it on the summary data grid)
        /// </note>
        protected override void OnEventSearchCriteriaChanged(EventSearchCriteria e)
        {
            // Change column visibility depending on standard type. If its type is PQRecord, then show paqrms/thresh columns and hide residual voltage. If is type ResidualVoltage/EventClassification,
            // then hide paqrms/thresh columns and show residual voltage.            
            _meterPoint = e.MeterPoint;
            _periodStartLocal = e.PeriodStartLocal;
            _periodEndLocal = e.PeriodEndLocal;

            if (e.ClassificationStandard != null)
            {
                // PowerQuality standards hide both columns, and every other standard type shows
                // them.
                var intVal = e.ClassificationStandard.Type == ClassificationStandardType.PowerQuality ? 0 : 1;

                var isVisible = intVal == 1;

                ResidualVoltageColumn = intVal == 1;
                DisplayEventClassColumn = isVisible;
            }
            
        }

        /// <summary>
        /// Raised when the SelectedEvent property has been changed
        /// </summary>
        /// <note>
        /// When the selected event is changed on the PART (and not on the VM), we need
        /// to update the selected event on the VM since if other UI widgets are bound to the VM,
        /// they wont be updated since they wont be subscribed to PropertyChanged event from the PART.
        /// </note>
        protected override void OnSelectedEventChanged(ClassifiedEventViewModel selectedEvent)
        {
            try
            {
                // The field is set directly so that no EventSelectedMessage is published again;
                // only the property change is raised.
                _selectedEvent = selectedEvent;
                NotifyOfPropertyChange(() => SelectedItem);
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }
    }
}
