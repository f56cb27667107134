/*
 * Loads classified events for each search request and shares them with four child screens that are
 * all kept active together. While the conductor is active it listens for EventSearchCriteria
 * messages. A message other than EventSearchCriteria.Empty starts a coroutine. It first loads
 * monitor prototypes and a monitor-to-group map, and keeps them for later searches. It then lists
 * the events, fetches their meter monitors, attaches a definition, prototype and group to each
 * event, and publishes the list through the event aggregator. A busy watch is held from the start
 * of the load until each of its exits.
 */
namespace Osprey.Light.Client.Features.EventViewer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Framework;
    using Osprey.Common.Interfaces.Services;
    using Osprey.Light.Client.Assets.Resources;
    using Osprey.Light.Client.Framework;

    [Export(typeof(EventSummaryViewModel)), PartCreationPolicy(CreationPolicy.Shared)]
    public class EventSummaryViewModel
        : Conductor<IScreen>.Collection.AllActive, 
            IHandle<EventSearchCriteria>
    {
        private EventSearchCriteria _searchCriteria;

        [ImportingConstructor]
        public EventSummaryViewModel(
            IEventAggregator eventAggregator,
            IBusyWatcher busyWatcher,
            EventEventListViewModel eventListVM,
            EventClassificationViewModel eventClassificationVM,
            EventChronologyViewModel eventChronologyVM,
            EventProfileViewModel eventProfileVM)
        {
            this.EventAggregator = eventAggregator;
            this.BusyWatcher = busyWatcher;

            // The order of the items matters
            this.Items.Add(eventChronologyVM);
            this.Items.Add(eventListVM);
            this.Items.Add(eventClassificationVM);
            this.Items.Add(eventProfileVM);
        }

        /// <summary>
        /// Each of these four properties reads Items by position, so its index must match the order
        /// of the Items.Add calls in the constructor.
        /// </summary>
        public IScreen EventChronology
        {
            get { return this.Items[0]; }
        }

        public IScreen EventEventList
        {
            get { return this.Items[1]; }
        }

        public IScreen EventClassification
        {
            get { return this.Items[2]; }
        }

        public IScreen EventProfile
        {
            get { return this.Items[3]; }
        }

        public IBusyWatcher BusyWatcher { get; private set; }

        public EventSearchCriteria SearchCriteria
        {
            get { return this._searchCriteria; }
            set { this._searchCriteria = value; }
        }

        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Holds null until a full build succeeds in LoadMetaDataAsync. After that it is reused for
        /// every later search.
        /// </summary>
        private IDictionary<int, MonitorGroup> MonitorIdToMonitorGroupMap { get; set; }

        private IList<MonitorDefinition> Prototypes { get; set; }

        #region Private

        /// <summary>
        /// Runs as a coroutine step list. After each yielded WebServiceResult, the code reads the
        /// error that the result's handler stored before going on. The callback is called on any
        /// failure and after the group map is built. When both caches are already filled, it is
        /// never called, so a caller must treat no call as success.
        /// </summary>
        private IEnumerable<IResult> LoadMetaDataAsync(AsyncCompletedEventHandler callback)
        {     
            // Monitor prototype (description)
            Exception error = null;

            // A failed fetch leaves Prototypes null, so the next search tries again.
            if (this.Prototypes == null)
            {
                yield return new WebServiceResult<List<MonitorDefinition>>(
                    s => s.ListMonitors(),
                    e =>
                    {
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
            
            // Monitor -> Monitor Group maps
            if (this.MonitorIdToMonitorGroupMap == null)
            {
                IList<MonitorGroup> monitorGroups = null;

                yield return new WebServiceResult<List<MonitorGroup>>(
                    s => s.GetMonitorGroups(),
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

                // Filled in a local dictionary and assigned only after every group loads. A
                // failure partway leaves the property null, and the next load rebuilds the whole
                // map.
                var map = new Dictionary<int, MonitorGroup>();

                // Sends one GetMonitorsByGroup call per group, one after another. For example,
                // three groups mean three calls after GetMonitorGroups.
                foreach (var monitorGroup in monitorGroups)
                {
                    IList<MonitorDefinition> monitors = null;

                    yield return new WebServiceResult<List<MonitorDefinition>>(
                        s => s.GetMonitorsByGroup(monitorGroup.MonitorGroupId),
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

                    foreach (var monitor in monitors)
                    {
                        // Dictionary.Add throws if the same monitor id is returned under two
                        // groups.
                        map.Add(monitor.MonitorId, monitorGroup);
                    }
                }

                this.MonitorIdToMonitorGroupMap = map;

                callback(this, new AsyncCompletedEventArgs(null, false, this));
            }
        }

        /// <summary>
        /// Runs the whole search: metadata, then events, then meter monitors, then enrichment, then
        /// publish. Each yield waits for one service call.
        /// </summary>
        private IEnumerable<IResult> LoadEventsAsync(EventSearchCriteria args)
        {
            Exception error = null;
 
            // Every exit below, including the early yield breaks, pairs this with a RemoveWatch.
            this.BusyWatcher.AddWatch(false, 20000);

            // Yields the metadata coroutine's results through this one, so they run in the same
            // sequence. The lambda copies any error into the local error.
            foreach (var result in this.LoadMetaDataAsync(
                (sender, e) => error = e.Error))
            {
                yield return result;
            }

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // Get events
            IList<ClassifiedEventViewModel> events = null;

            // A null ClassificationStandard sends a type of 0. The same value goes to each
            // ClassifiedEventViewModel.
            yield return new WebServiceResult<List<ClassifiedEvent>>(
                s => s.ListEvents(
                    args.ClassificationStandard?.Type ?? 0, 
                    args.MeterPoint.Id, 
                    args.PeriodStartUtc, 
                    args.PeriodEndUtc, 
                    args.SearchFromLastEvent),
                e =>
                {
                    if ((error = e.Error) == null)
                    {
                        events = e.Result.Select(v => new ClassifiedEventViewModel(args.ClassificationStandard?.Type ?? 0, args.MeterPoint, v)).ToList();
                    }
                });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // An empty result is still published, so subscribers replace what they showed with an
            // empty list.
            if (events.Count == 0)
            {
                TelerikWindowManager.Alert(
                    ApplicationStrings.Information,
                    string.Format(ApplicationStrings.EventSummary_NoEventsFoundNotification, args.PeriodStartLocal, args.PeriodEndLocal),
                    ApplicationStrings.OkButton);

                EventAggregator.Publish(events); // clear list
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // Meters
            var ids = new List<int>(events.Select(ev => ev.Value.MeterMonitorId).Distinct());
            // Each meter monitor id is requested once. For example, events with ids 5, 5 and 9
            // lead to a request for [5, 9].
            IList<MeterMonitor> monitors = null;

            yield return new WebServiceResult<List<MeterMonitor>>(
                s => s.ListMeterMonitors(ids.ToArray()),
                e =>
                {
                    if ((error = e.Error) == null)
                    {
                        monitors = e.Result;
                    }
                });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // Gives each returned monitor to every event with its MeterMonitorId. Events whose id
            // is not returned keep their Definition unchanged.
            foreach (var monitor in monitors)
            {
                foreach (var ev in events.Where(ev => ev.Value.MeterMonitorId == monitor.MeterMonitorId))
                {
                    ev.Definition = monitor;
                }
            }

            // Monitor prototype information and monitor group info
            foreach (var adapter in events)
            {
                // Matches on the definition's MonitorId. An event with no Definition gets a null
                // Prototype.
                adapter.Prototype = Prototypes.FirstOrDefault(p => adapter.Definition != null &&
                                                                   p.MonitorId == adapter.Definition.MonitorId);

                // The group is looked up by the event's own Value.MonitorId, not the definition's.
                // A missing key gives null.
                adapter.MonitorGroup = this.MonitorIdToMonitorGroupMap.Keys.Contains(adapter.Value.MonitorId)
                    ? this.MonitorIdToMonitorGroupMap[adapter.Value.MonitorId]
                    : null;
            }

            EventAggregator.Publish(events);

            BusyWatcher.RemoveWatch();
        }

        #endregion

        /// <summary>
        /// Subscribing here and unsubscribing in OnDeactivate means search messages are handled
        /// only while this conductor is active.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }
        /// <summary>
        /// A null message throws at e.ClassificationStandard. The catch below then shows that
        /// exception in the error dialog.
        /// </summary>
        void IHandle<EventSearchCriteria>.Handle(EventSearchCriteria e)
        {
            try
            {
                // SearchCriteria is only replaced when a classification standard is set. Loading
                // still goes ahead for any criteria other than Empty.
                if (e.ClassificationStandard != null)
                {this.SearchCriteria = e;
                }

                if (e != EventSearchCriteria.Empty)
                {
                    // No completion callback is passed. LoadEventsAsync reports its own errors
                    // through ErrorHelper and publishes its own results.
                    CoroutineExtensions.Run(this.LoadEventsAsync(e), null, null);
                }
            }
            catch (Exception ex)
            {
               ErrorHelper.ShowErrorDialog(ex);
            }
        }
    }
}
