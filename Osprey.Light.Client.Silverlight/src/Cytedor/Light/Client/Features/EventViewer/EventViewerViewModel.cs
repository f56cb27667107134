/*
 * Conducts the event viewer screen around the summary view model, which the constructor adds as
 * the first conducted item and activates. It keeps the current search criteria, which start from
 * the registry's active meter point and are replaced by each non-empty EventSearchCriteria
 * message. The same messages set the window title. Search opens an event selector dialog built
 * from those criteria, and it does so automatically on the first activation. DeleteEvent asks for
 * confirmation before calling the meter point web service, then republishes the summary's criteria
 * so that handlers run again. CopyListToClipboard turns the summary grid into comma-separated
 * text. The aggregator subscription lasts only from OnActivate to OnDeactivate.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataAccess.Silverlight;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Log.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Server;
using StackPanel = System.Windows.Controls.StackPanel;
using Telerik.Windows.Controls;


namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// NonShared makes MEF build a new instance for every import of the "EventViewer.Detail"
    /// contract, so each viewer has its own criteria and selector.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("EventViewer.Detail", typeof(EventViewerViewModel))]
    public class EventViewerViewModel : Conductor<IScreen>.Collection.OneActive,
        IHandle<EventSearchCriteria>, IHandle<EventSelectedMessage>
    {
        const string SummaryViewTag = "Summary";
        const string DetailViewTag = "Detail";

        /// <summary>
        /// Stays null until Search has created a selector, so OnActivate opens the selector dialog
        /// by itself only while no selector has been built.
        /// </summary>
        private EventSelectorViewModel _eventSelectorViewModel;
        private bool _hasItems;

        /// <summary>
        /// The steps run in order because each depends on the last: the registry is needed to build
        /// the criteria, and the summary must be in Items before EventSummary can read Items[0].
        /// The cast on the event list throws if the summary's list is not an
        /// EventEventListViewModel.
        /// </summary>
        [ImportingConstructor]
        public EventViewerViewModel(IEventAggregator events, IOspreyShell shell,
                                    MeterPointRegistry meterPointRegistry,
                                    EventSummaryViewModel eventSummary)
        {
            EventAggregator = events;
            Shell = shell;
            MeterPointRegistry = meterPointRegistry;
            // Gives Search and CopyListToClipboard usable criteria before any EventSearchCriteria
            // message has arrived.
            SearchCriteria = new EventSearchCriteria(MeterPointRegistry.ActiveMeterPoint);
            DisplayName = ApplicationStrings.EventViewer_TitleEmpty;
            // ActiveItem is set after Add because EventSummary indexes Items[0], and that would
            // throw on an empty collection.
            Items.Add(eventSummary);
            ActiveItem = EventSummary;
            ((EventEventListViewModel)EventSummary.EventEventList).PropertyChanged += eventListView_PropertyChanged;
        }

        /// <summary>
        /// Any property change on the event list, such as a new SelectedItem, re-raises
        /// CanDeleteEvent so that Caliburn re-evaluates the guard for the DeleteEvent action.
        /// </summary>
        void eventListView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanDeleteEvent);
        }

        /// <summary>
        /// True only when the list is an EventEventListViewModel, it has a selected item, and that
        /// item's classification standard type is USER_DEFINED, so events of any other type cannot
        /// be deleted from here.
        /// </summary>
        public bool CanDeleteEvent
        {
            get
            {
                var eventEventListView = EventSummary.EventEventList as EventEventListViewModel;
                return eventEventListView != null && eventEventListView.SelectedItem != null &&
                    eventEventListView.SelectedItem.ClassificationStandardType == ClassificationStandardType.USER_DEFINED;
            }
        }

        public void DeleteEvent()
        {
            try
            {
                // The guard is checked again because the action can be invoked directly as well as
                // through a guarded button.
                if(CanDeleteEvent)
                {
                    var eventEventListView = EventSummary.EventEventList as EventEventListViewModel;
                    // The selected item is captured before the dialog opens, so if the selection
                    // changes while the user is confirming, the event named in the prompt is still
                    // the one deleted.
                    var classifiedEvent = eventEventListView.SelectedItem;
                    TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm,
                                                 String.Format(
                                                     ApplicationStrings.EventViewer_ConfirmDeleteEvent,
                                                     classifiedEvent.Prototype.MonitorDescription,
                                                     classifiedEvent.MeterPoint.Name,
                                                     classifiedEvent.Value.StartTimestampLocal),
                                                 () =>
                                                     {
                                                         // Runs only when the user confirms, and it passes
                                                         // the UTC start time rather than the local time
                                                         // shown in the prompt.
                                                         DeleteEvent(classifiedEvent.MeterPoint.Id,
                                                                     classifiedEvent.Value.StartTimestampUtc.Value,
                                                                     classifiedEvent.Definition.MonitorId);
                                                     });
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// Calls the service asynchronously, passing the meter point id, UTC start and monitor id.
        /// The refresh happens only if ErrorHelper.EnsureExecuteOK accepts the completion
        /// arguments, and failures publish nothing.
        /// </summary>
        private void DeleteEvent(int meterpointId, DateTime startTime, int monitorId)
        {
            new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(s => s.DeleteSelectedEventAsync(meterpointId, startTime, monitorId),
                                                                                   (e) =>
                                                                                       {
                                                                                           if (ErrorHelper.EnsureExecuteOK(e))
                                                                                           {
                                                                                               // Republishing the summary's own criteria makes
                                                                                               // every EventSearchCriteria subscriber handle the
                                                                                               // current search again, which brings the list up to
                                                                                               // date after the deletion.
                                                                                               EventAggregator.Publish(EventSummary.SearchCriteria);
                                                                                           }
                                                                                       }).
                BeginExecute();
        }

        public void Search()
        {
            try
            {
                // A new selector is created on every call, seeded with the criteria currently
                // held, so the dialog opens on the last real search.
                _eventSelectorViewModel = new EventSelectorViewModel(EventAggregator, MeterPointRegistry, SearchCriteria);
                Shell.Dialogs.ShowDialog(_eventSelectorViewModel);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        public void CopyListToClipboard()
        {
            // Reads the grid from the list's view. The column indexes used below must match the
            // grid layout in the view, because the headers are taken by position.
            var view = (EventSummary.EventEventList as EventEventListViewModel).GetView(null) as EventEventListView;

            var clipboardText = new StringBuilder();
            var columnHeaders = string.Empty;
            // Types other than USER, FLEX and USER_DEFINED match no case and put an empty string
            // on the clipboard.
            switch (SearchCriteria.ClassificationStandard.Type)
            {
                case ClassificationStandardType.USER:
                case ClassificationStandardType.FLEX:
                    // Five fields: start, event class, duration in seconds, description, monitor
                    // group. The " [s]" suffix is added to the third header and to each duration
                    // value.
                    columnHeaders = string.Format("{0},{1},{2} [s],{3},{4}",
                        view.EventRadGridView.Columns[1].Header.ToString(),
                        view.EventRadGridView.Columns[2].Header.ToString(),
                        view.EventRadGridView.Columns[3].Header.ToString(),
                        view.EventRadGridView.Columns[8].Header.ToString(),
                        view.EventRadGridView.Columns[9].Header.ToString());
                    clipboardText.AppendLine(columnHeaders);

                    foreach (var item in view.EventRadGridView.Items)
                    {
                        var eventItem = (ClassifiedEventViewModel)item;

                        var exportRow = "{0},{1},{2} [s],{3},{4}";
                        // Starts are written in local time with milliseconds. A description such
                        // as a,b is written as "a,b" so that its comma stays inside one field. An
                        // empty description formats as an empty field because String.Format writes
                        // null as nothing.
                        exportRow = String.Format(exportRow,
                                                  eventItem.Value.StartTimestampLocal.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                            eventItem.Value.EventClassName,
                            eventItem.Value.Duration.Value,
                            !string.IsNullOrEmpty(eventItem.Value.Description)
                                ? string.Format("\"{0}\"", eventItem.Value.Description)
                                : null,
                            eventItem.MonitorGroup.MonitorGroupName);
                        clipboardText.AppendLine(exportRow);
                    }
                    break;
                case ClassificationStandardType.USER_DEFINED:
                    // Same layout without the event class field, so there are four fields and
                    // header column 2 is skipped.
                    columnHeaders = string.Format("{0},{1} [s],{2},{3}",
                        view.EventRadGridView.Columns[1].Header.ToString(),
                        view.EventRadGridView.Columns[3].Header.ToString(),
                        view.EventRadGridView.Columns[8].Header.ToString(),
                        view.EventRadGridView.Columns[9].Header.ToString());
                    clipboardText.AppendLine(columnHeaders);

                    foreach (var item in view.EventRadGridView.Items)
                    {
                        var eventItem = (ClassifiedEventViewModel)item;

                        var exportRow = "{0},{1} [s],{2},{3}";
                        exportRow = String.Format(exportRow,
                                                  eventItem.Value.StartTimestampLocal.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                            eventItem.Value.Duration.Value,
                            !string.IsNullOrEmpty(eventItem.Value.Description)
                                ? string.Format("\"{0}\"", eventItem.Value.Description)
                                : null,
                            eventItem.MonitorGroup.MonitorGroupName);
                        clipboardText.AppendLine(exportRow);
                    }
                    break;
            }
           
           // Silverlight allows clipboard writes only during a user-initiated action.
           Clipboard.SetText(clipboardText.ToString());
        }


        #region Overrides of Screen

        /// <summary>
        /// Called when activating.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscribes on every activation. OnDeactivate removes the subscription, so the two
            // calls always come in pairs.
            EventAggregator.Subscribe(this);
            if (_eventSelectorViewModel == null)
            {
                Search();
            }
            // The workspace is matched by exact comparison with the FeatureName string. If one
            // matches, its detail part is closed when this viewer becomes active.
            var workspace = Shell.GetChildren().OfType<WorkspaceViewModel>().ToList().FirstOrDefault(w => w.FeatureName == "EventDetailViewerViewModel.");
            if (workspace != null) workspace.DetailViewPart.TryClose();
        }

        /// <summary>
        /// Called when deactivating.
        /// </summary>
        /// <param name="close">Inidicates whether or not this instance is being closed.</param>
        /// <remarks>Caliburn will invoke Deactivate(true) when a conductor is closed by its parent conductor. A conductor is usually closed by its parent when the parent itself is being closed. It is recommended to perform view-specific cleanup logic in the OnDeactivate(bool close) method and put any general clean-up logic in Deactivate().</remarks>
        protected override void OnDeactivate(bool close)
        {
            // Unsubscribing before the base call stops search, selection and deletion messages
            // from reaching a deactivated viewer.
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        #endregion

        #region Implementation of IHandle<EventSearchCriteria>

        void IHandle<EventSearchCriteria>.Handle(EventSearchCriteria e)
        {
            try
            {
                // An Empty message leaves the stored criteria unchanged, so the next Search still
                // opens on the last real selection, and only the title is reset.
                if (e != EventSearchCriteria.Empty) SearchCriteria = e;
                // The title uses the meter point name, the local period start and end, and the
                // name of the MeterPointTopologyEnum member cast from TopologyId.
                DisplayName = e == EventSearchCriteria.Empty
                    ? ApplicationStrings.EventViewer_TitleEmpty
                    : string.Format(ApplicationStrings.EventViewer_TitleSelection, e.MeterPoint.Name, e.PeriodStartLocal,
                                    e.PeriodEndLocal, ((MeterPointTopologyEnum)e.MeterPoint.TopologyId).ToString());
            }
            catch (Exception ex)
            {
                LogError( ex);
            }
        }

        #endregion

        #region Implementation of IHandle<EventSelectedMessage>

        /// <summary>
        /// Event selected message
        /// </summary>
        /// <param name="msg">The MSG.</param>
        void IHandle<EventSelectedMessage>.Handle(EventSelectedMessage msg)
        {
            // Records the event carried by the latest selection message.
            SelectedClassifiedEventAdapter = msg.Event;
        }

        #endregion

        #region Views
        /// <summary>
        /// Gets the summary view.
        /// </summary>
        public EventSummaryViewModel EventSummary
        {
            // Returns null if the first item is not an EventSummaryViewModel, which callers such
            // as CanDeleteEvent do not check.
            get { return Items[0] as EventSummaryViewModel; }
        }

        /// <summary>
        /// Gets the detail view.
        /// </summary>
        /// <value>
        /// The detail view.
        /// </value>
        public IScreen EventDetail
        {
            get { return Items[1]; }
        }
        #endregion

        #region Interface

        /// <summary>
        /// Logs the error.
        /// </summary>
        public void LogError(Exception err)
        {
            Logger.Log(err, LogLevel.Error, err.Message);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [has items].
        /// </summary>
        /// <value>
        /// <c>true</c> if [has items]; otherwise, <c>false</c>.
        /// </value>
        public bool HasItems
        {
            // Each set raises a change notification, even when the value is unchanged.
            get { return _hasItems; }
            set
            {
                _hasItems = value;
                NotifyOfPropertyChange(() => HasItems);
            }
        }

        /// <summary>
        /// Gets or sets the event aggregator.
        /// </summary>
        /// <value>
        /// The event aggregator.
        /// </value>
        private IEventAggregator EventAggregator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the shell.
        /// </summary>
        /// <value>
        /// The shell.
        /// </value>
        private IOspreyShell Shell
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the meter point registry.
        /// </summary>
        /// <value>
        /// The meter point registry.
        /// </value>
        private MeterPointRegistry MeterPointRegistry
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the search criteria.
        /// </summary>
        /// <value>
        /// The search criteria.
        /// </value>
        private EventSearchCriteria SearchCriteria
        {
            // Holds the last non-empty criteria received, or the active-meter-point criteria built
            // in the constructor.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Selected ClassifiedEvent.
        /// </summary>
        /// <value>
        /// The selected classified event.
        /// </value>
        private ClassifiedEventViewModel SelectedClassifiedEventAdapter
        {
            get;
            set;
        }
        #endregion
    }
}
