/*
 * Coordinates four child screens of an event viewer and loads the event data they show. While the
 * screen is active it subscribes to the event aggregator, and each EventSearchCriteria it receives
 * starts the LoadEventsAsync coroutine. That coroutine first runs LoadMetaDataAsync, which fetches
 * the prototype monitor list and the monitor-to-group map once and caches them on this instance.
 * It then fetches the events and their meter monitors, attaches a definition, prototype and group
 * to each event, and publishes the list through the aggregator. A busy watch is added at the start
 * of each load and removed at every yield break and at the normal end.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// MEF creates a new instance for each import instead of sharing one, so the metadata caches
    /// below belong to that single instance.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(EventSummaryViewModel))]
    public class EventSummaryViewModel : Conductor<IScreen>.Collection.AllActive, IHandle<EventSearchCriteria>
    {
        private EventSearchCriteria _searchCriteria;

        /// <summary>
        /// MEF supplies every argument; the four child view models become the conductor's items,
        /// and AllActive activates them together with this screen.
        /// </summary>
        [ImportingConstructor]
        public EventSummaryViewModel(IEventAggregator eventAggregator,
                              IBusyWatcher busyWatcher,
                              EventEventListViewModel eventListVM,
                              EventClassificationViewModel eventClassificationVM,
                              EventChronologyViewModel eventChronologyVM,
                              EventProfileViewModel eventProfileVM)
        {
            this.EventAggregator = eventAggregator;
            this.BusyWatcher = busyWatcher;

            // Populate the ViewModels - there are 4 viewmodels, and each has a specific model.
            Items.Add(eventChronologyVM);
            // The call order fixes the indexes: chronology 0, event list 1, classification 2,
            // profile 3. The accessors below read Items by these positions, so reordering these
            // calls changes what each accessor returns.
            Items.Add(eventListVM);
            Items.Add(eventClassificationVM);
            Items.Add(eventProfileVM);
        }

        /// <summary>
        /// Reads Items by position, which only works while the constructor's four Add calls keep
        /// their order.
        /// </summary>
        public IScreen EventChronology
        {
            get { return Items[0]; }
        }
        public IScreen EventEventList
        {
            get { return Items[1]; }
        }
        public IScreen EventClassification
        {
            get { return Items[2]; }
        }
        public IScreen EventProfile
        {
            get { return Items[3]; }
        }

        public IBusyWatcher BusyWatcher { get; private set; }


        /// <summary>
        /// Handle sets this only for criteria that carry a ClassificationStandard.
        /// </summary>
        public EventSearchCriteria SearchCriteria
        {
            get { return _searchCriteria; }
            set
            {
                _searchCriteria = value;
            }
        }

        #region Event Aggregation Members

        private IEventAggregator EventAggregator { get; set; }


        #endregion Event Aggregation Members

        #region Meta Data Members

        /// <summary>
        /// Stays null until LoadMetaDataAsync has fully built it, and is then reused for every
        /// later load.
        /// </summary>
        private IDictionary<int, MonitorGroup> MonitorIdToMonitorGroupMap { get; set; }

        private IList<MonitorDefinition> Prototypes { get; set; }

        /// <summary>
        /// Coroutine: at each yielded web call, execution pauses until the call completes. On
        /// failure it calls callback with the error and stops. When both caches are already set it
        /// yields nothing and never calls callback, so the caller's error variable stays null.
        /// </summary>
        private IEnumerable<IResult> LoadMetaDataAsync(AsyncCompletedEventHandler callback)
        {
            Exception error = null;

            // A failed fetch leaves Prototypes null, so the next load tries again.
            if (this.Prototypes == null)
            {
                yield return new WebServiceResult<MonitorsServiceClient, ListMonitorsCompletedEventArgs>(
                    s => s.ListMonitorsAsync(),
                    e =>
                    {
                        // The error is captured here, and the check after the yield reads it once
                        // the coroutine resumes after the call completes.
                        if ((error = e.Error) == null)
                        {
                            this.Prototypes = e.Result;
                        }
                    });

                if (error != null)
                {
                    callback(this, new AsyncCompletedEventArgs(error, false, this));
                    yield break;
                }
            }


            // build monitor definition map
            if (this.MonitorIdToMonitorGroupMap == null)
            {
                IList<MonitorGroup> monitorGroups = null;

                yield return new WebServiceResult<MonitorsServiceClient, GetMonitorGroupsCompletedEventArgs>(
                    s => s.GetMonitorGroupsAsync(),
                    e =>
                    {
                        if ((error = e.Error) == null)
                        {
                            monitorGroups = e.Result;
                        }
                    });

                if (error != null)
                {
                    callback(this, new AsyncCompletedEventArgs(error, false, this));
                    yield break;
                }


                // The map is built in a local and assigned only after every group succeeds, so a
                // failure partway through leaves the cache null and the whole map is rebuilt next
                // time. Dictionary.Add throws if a MonitorId appears under two groups.
                var map = new Dictionary<int, MonitorGroup>();

                foreach (var monitorGroup in monitorGroups)
                {
                    IList<MonitorDefinition> monitors = null;
                    // One request per group, made one after another; for example, three groups
                    // mean three calls after GetMonitorGroups.
                    yield return new WebServiceResult<MonitorsServiceClient, GetMonitorsByGroupCompletedEventArgs>(
                        s => s.GetMonitorsByGroupAsync(monitorGroup.MonitorGroupId),
                        e =>
                        {
                            if ((error = e.Error) == null)
                            {
                                monitors = e.Result;
                            }
                        });

                    if (error != null)
                    {
                        callback(this, new AsyncCompletedEventArgs(error, false, this));
                        yield break;
                    }

                    foreach (var definition in monitors)
                    {
                        map.Add(definition.MonitorId, monitorGroup);
                    }
                }

                this.MonitorIdToMonitorGroupMap = map;


                callback(this, new AsyncCompletedEventArgs(null, false, this));
            }
        }

        #endregion Meta Data Members

        #region Get Data Members

        /// <summary>
        /// Each exit path removes the busy watch it adds. With no events it still publishes the
        /// empty list, so subscribers receive a result for every search that gets this far.
        /// </summary>
        private IEnumerable<IResult> LoadEventsAsync(EventSearchCriteria args)
        {
            Exception error = null;

            this.BusyWatcher.AddWatch(false, 20000);

            // Passes the metadata coroutine's steps through to the runner; the callback copies any
            // error into the local checked below.
            foreach (var result in this.LoadMetaDataAsync((s, e) => error = e.Error))
            {
                yield return result;
            }

            // If the check reports failure, the watch is removed and loading stops before events
            // are requested.
            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                this.BusyWatcher.RemoveWatch();
                yield break;
            }


            IList<ClassifiedEventViewModel> events = null;

            yield return new WebServiceResult<MeterPointEventServiceClient, ListEventsCompletedEventArgs>(
                s => s.ListEventsAsync(
                    args.ClassificationStandard.Type,
                    args.MeterPoint.Id,
                    args.PeriodStartUtc,
                    args.PeriodEndUtc,
                    args.SearchFromLastEvent),
                e =>
                {
                    if ((error = e.Error) == null)
                    {
                        events = e.Result
                            .Select(v => new ClassifiedEventViewModel(args.ClassificationStandard.Type, args.MeterPoint, v))
                            .ToList();
                    }
                });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                this.BusyWatcher.RemoveWatch();
                yield break;
            }

            // An empty result shows an alert with the local period bounds, then publishes the
            // empty list.
            if (events.Count == 0)
            {
                TelerikWindowManager.Alert(
                    ApplicationStrings.Information,
                    string.Format(ApplicationStrings.EventSummary_NoEventsFoundNotification,
                        args.PeriodStartLocal, args.PeriodEndLocal),
                    ApplicationStrings.OkButton);

                this.EventAggregator.Publish(events);
                this.BusyWatcher.RemoveWatch();
                yield break;
            }


            // read monitors of all events
            var ids = new List<int>(events.Select(ev => ev.Value.MeterMonitorId).Distinct());

            // The ids list holds each MeterMonitorId once; for example, events with monitor ids 5,
            // 5 and 9 give [5, 9] and a single request.
            IList<MeterMonitor> monitors = null;

            yield return new WebServiceResult<MeterMonitorsServiceClient, ListMeterMonitorsCompletedEventArgs>(
                s => s.ListMeterMonitorsAsync(ids),
                e =>
                {
                    if ((error = e.Error) == null)
                    {
                        monitors = e.Result;
                    }
                });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                this.BusyWatcher.RemoveWatch();
                yield break;
            }

            // set monitor definition of each event
            foreach (var monitor in monitors)
            {
                // Events with no matching monitor in the response keep their Definition unset,
                // which the prototype lookup below allows for.
                foreach (var ev in events.Where(ev => ev.Value.MeterMonitorId == monitor.MeterMonitorId))
                {
                    ev.Definition = monitor;
                }
            }

            // set prototype monitor definition of each event
            foreach (var adapter in events)
            {
                // The lookup yields null when the event has no Definition or no prototype shares
                // its MonitorId.
                adapter.Prototype = this.Prototypes.FirstOrDefault(p =>
                    adapter.Definition != null && p.MonitorId == adapter.Definition.MonitorId);

                // Events whose MonitorId is not in the map get a null MonitorGroup; the map
                // holds only monitors returned for some group by GetMonitorsByGroup.
                MonitorGroup group;
                this.MonitorIdToMonitorGroupMap.TryGetValue(adapter.Value.MonitorId, out group);
                adapter.MonitorGroup = group;
            }

            // Only the enriched list is published, after definition, prototype and group are set
            // on every event.
            this.EventAggregator.Publish(events);

            // remove busy watcher
            this.BusyWatcher.RemoveWatch();
        }

        #endregion Get Data Members

        #region IHandle<EventSearchCriteria> Members

        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscribing only while active means criteria published while this screen is inactive
            // are not handled.
            this.EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            // Unsubscribing before base deactivation stops new loads from starting while the
            // screen shuts down.
            this.EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        void IHandle<EventSearchCriteria>.Handle(EventSearchCriteria e)
        {
            try
            {
                // Criteria without a ClassificationStandard still reach the load below, but leave
                // SearchCriteria unchanged.
                if (e.ClassificationStandard != null)
                {
                    this.SearchCriteria = e;
                }

                // No events fire when there's no search criteria
                if (e != EventSearchCriteria.Empty)
                {
                    LoadEventsAsync(e).Run();
                }
            }
            catch (Exception err)
            {
                // Exceptions thrown while starting the load are shown in an error dialog instead
                // of being propagated.
                ErrorHelper.ShowErrorDialog(err);
            }
        }

        #endregion IHandle<EventSearchCriteria> Members
    }
}
