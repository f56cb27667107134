/*
 * Conducts the event viewer workspace. It keeps the event summary screen as its active item and
 * holds the current search criteria, which start from the registry's active meter point. On first
 * activation it opens the event selector dialog. Each published EventSearchCriteria replaces the
 * stored criteria and retitles the workspace. It also deletes a selected unclassified event after
 * confirmation, then republishes the summary's criteria, and copies the visible event grid to the
 * clipboard as comma-separated text. CanDeleteEvent is re-evaluated whenever the event list raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Caliburn.Micro;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Common.Log.Silverlight;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Framework;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// The shared creation policy makes the container hand out a single instance under this
    /// contract name.
    /// </summary>
    [Export("EventViewer.Detail", typeof(EventViewerViewModel)), PartCreationPolicy(CreationPolicy.Shared)]
    public class EventViewerViewModel : Conductor<IScreen>.Collection.OneActive, IHandle<EventSearchCriteria>, IHandle<EventSelectedMessage>
    {
        #region Constants

        private const string SummaryViewTag = "Summary";
        private const string DetailViewTag = "Detail";
        #endregion

        #region Fields
        private EventSelectorViewModel _eventSelectorViewModel;
        private bool _hasItems;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public EventViewerViewModel(IEventAggregator events,
            IOspreyShell shell,
            MeterPointRegistry meterPointRegistry, EventSummaryViewModel eventSummary)
        {

            this.EventAggregator = events;
            this.Shell = shell;
            this.MeterPointRegistry = meterPointRegistry;
            this.SearchCriteria = new EventSearchCriteria(MeterPointRegistry.ActiveMeterPoint);
            this.DisplayName = Assets.Resources.ApplicationStrings.EventViewer_TitleEmpty;
            // The summary must be at index 0, because the EventSummary property reads Items[0].
            Items.Add(eventSummary);
            this.ActiveItem = EventSummary;
            EventEventListViewModel evs = EventSummary.EventEventList as EventEventListViewModel;

            // Any property change on the list, including a new SelectedItem, raises a change
            // notification for CanDeleteEvent. Caliburn.Micro uses that to enable or disable the
            // DeleteEvent action.
            evs.PropertyChanged += new PropertyChangedEventHandler(eventListView_PropertyChanged);



        }





        #endregion

        private void eventListView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyOfPropertyChange(() => CanDeleteEvent);
        }

        public bool CanDeleteEvent
        {
            get
            {
                EventEventListViewModel vm = EventSummary.EventEventList as EventEventListViewModel;
                // Only an event whose classification standard is Unclassified can be deleted. A
                // missing list or an empty selection yields false.
                return vm != null && vm.SelectedItem != null && vm.SelectedItem.ClassificationStandardType == Osprey.Common.DataContracts.ClassificationStandardType.Unclassified;
            }
        }

        public void DeleteEvent()
        {
            try
            {
                // The guard is checked again because the method can be invoked without the bound
                // action's guard.
                if(CanDeleteEvent)
                {
                    EventEventListViewModel vm = EventSummary.EventEventList as EventEventListViewModel;
                    // The selected item is captured now, so the confirmation text and the deletion
                    // callback refer to the same event even if the selection changes.
                    var ce = vm.SelectedItem;


                    // The deletion is passed to the confirmation dialog as a callback rather than
                    // run directly. It is identified by meter point id, UTC start time and monitor
                    // id.
                    TelerikWindowManager.Confirm(Assets.Resources.ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm
                                , string.Format(Assets.Resources.ApplicationStrings.EventViewer_ConfirmDeleteEvent, ce.Prototype.MonitorDescription, ce.MeterPoint.Name, ce.Value.StartTimestampLocal.ToString())
                                , () => { DeleteEvent(ce.MeterPoint.Id, ce.Value.StartTimestampUtc.Value, ce.Definition.MonitorId); });
                }
            }
            catch(Exception x)
            {
                LogError(x);
            }
        }

        /// <summary>
        /// Runs asynchronously through WebServiceResult; the callback handles the outcome once the
        /// service returns.
        /// </summary>
        private void DeleteEvent(int meterpointId, DateTime startTime, int monitorId)
        {
            WebServiceResult svc = new WebServiceResult((IElveTecService s) => s.DeleteSelectedEvent(meterpointId, startTime, monitorId),
                                                      e =>
                                                      {
                                                          // On success, the summary's criteria are
                                                          // republished, so every active EventSearchCriteria
                                                          // subscriber, this view model included, receives
                                                          // them again. On failure, nothing is published.
                                                          if (ErrorHelper.EnsureExecuteOK(e))
                                                          {
                                                              this.EventAggregator.Publish(EventSummary.SearchCriteria);
                                                          }
                                                      });
            svc.BeginExecute();
        }

        public void Search()
        {
            try
            {
                // A fresh selector is built each time from the current criteria. Keeping the
                // reference also tells OnActivate that a search has already been offered.
                _eventSelectorViewModel = new EventSelectorViewModel(this.EventAggregator, this.MeterPointRegistry, this.SearchCriteria);
                Shell.Dialogs.ShowDialog(_eventSelectorViewModel);
            }
            catch (Exception ex)
            {
                this.LogError(ex);
            }
        }

        public void CopyListToClipboard()
        {
            EventEventListView lv = (EventSummary.EventEventList as EventEventListViewModel).GetView() as EventEventListView;
            StringBuilder sbDisplay = new StringBuilder();
            string header = string.Empty;
            // The columns exported depend on the classification standard of the stored criteria.
            // Any other standard leaves the builder empty, so empty text is copied.
            switch (SearchCriteria.ClassificationStandard.Type)
            {
                case Osprey.Common.DataContracts.ClassificationStandardType.NRS048_2007:
                case Osprey.Common.DataContracts.ClassificationStandardType.EN50160_2010:
                    // The header takes the text of grid columns 1, 2, 3, 8 and 9 and appends "
                    // [s]" to the third.
                    header = string.Format("{0},{1},{2} [s],{3},{4}"
                       , lv.EventRadGridView.Columns[1].Header.ToString()
                       , lv.EventRadGridView.Columns[2].Header.ToString()
                       , lv.EventRadGridView.Columns[3].Header.ToString()
                       , lv.EventRadGridView.Columns[8].Header.ToString()
                       , lv.EventRadGridView.Columns[9].Header.ToString()
                       );
                    sbDisplay.AppendLine(header);
                    foreach (var x in lv.EventRadGridView.Items)
                    {
                        var ae = x as ClassifiedEventViewModel;
                        // Each row has the local start time to the millisecond, the class name,
                        // the duration with " [s]", the description and the monitor group name. A
                        // non-empty description is wrapped in double quotes so its commas stay in
                        // one field; an empty one leaves the field blank.
                        string row = string.Format("{0},{1},{2} [s],{3},{4}",
                                ae.Value.StartTimestampLocal.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                ae.Value.EventClassName,
                                ae.Value.Duration.Value,
                                string.IsNullOrEmpty(ae.Value.Description) ? null : string.Format("\"{0}\"", ae.Value.Description),
                                ae.MonitorGroup.MonitorGroupName);
                        sbDisplay.AppendLine(row);
                    }
                    break;
                case Osprey.Common.DataContracts.ClassificationStandardType.Unclassified:
                    // The unclassified layout omits the event class. Its header and rows have four
                    // fields instead of five.
                    header = string.Format("{0},{1} [s],{2},{3}"                      
                      , lv.EventRadGridView.Columns[1].Header.ToString()                     
                      , lv.EventRadGridView.Columns[3].Header.ToString()
                      , lv.EventRadGridView.Columns[8].Header.ToString()
                      , lv.EventRadGridView.Columns[9].Header.ToString()
                      );
                    sbDisplay.AppendLine(header);

                    foreach (var x in lv.EventRadGridView.Items)
                    {
                        var ae = x as ClassifiedEventViewModel;
                        string row = string.Format("{0},{1} [s],{2},{3}",
                                ae.Value.StartTimestampLocal.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                                ae.Value.Duration.Value,                               
                                string.IsNullOrEmpty(ae.Value.Description) ? null : string.Format("\"{0}\"", ae.Value.Description),
                                ae.MonitorGroup.MonitorGroupName);
                        sbDisplay.AppendLine(row);
                    }
                    break;
            }
            System.Windows.Clipboard.SetText(sbDisplay.ToString());
        }

        #region Overrides

        protected override void OnActivate()
        {
            base.OnActivate();
            this.EventAggregator.Subscribe(this);
            // The selector dialog opens automatically only on the first activation; later
            // activations keep the existing criteria.
            if (_eventSelectorViewModel == null) Search();
            
            var allViews = Shell.GetChildren().OfType<WorkspaceViewModel>().ToList();
            // Any open workspace with this feature name has its detail part closed when the viewer
            // becomes active.
            var telem = allViews.FirstOrDefault(w => w.FeatureName == "EventDetailViewerViewModel.");
            if (telem != null)
            {
                telem.DetailViewPart.TryClose();
            }
        }
        protected override void OnDeactivate(bool close)
        {
            this.EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }
        #endregion

        #region Public Interface

        #region IHandlers

        void IHandle<EventSearchCriteria>.Handle(EventSearchCriteria e)
        {
            try
            {
                // Empty criteria reset the title but leave the stored criteria untouched, so the
                // next Search still starts from the last real selection.
                if (e != EventSearchCriteria.Empty)
                {
                    SearchCriteria = e;
                }
                // A non-empty title is built from the meter point name, the local period start and
                // end, and the name of the topology enum value for the meter point's TopologyId.
                DisplayName = e == EventSearchCriteria.Empty ? Assets.Resources.ApplicationStrings.EventViewer_TitleEmpty : string.Format(Assets.Resources.ApplicationStrings.EventViewer_TitleSelection, e.MeterPoint.Name, e.PeriodStartLocal, e.PeriodEndLocal,
                    ((Osprey.Common.DataContracts.MeterPointTopologyEnum)e.MeterPoint.TopologyId).ToString());
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }
        #endregion

        void IHandle<EventSelectedMessage>.Handle(EventSelectedMessage msg)
        {
            // Only stores the selection; nothing in this class reads it afterwards.
            SelectedClassifiedEventAdapter = msg.Event;
        }

        #region Properties


        public EventSummaryViewModel EventSummary
        {
            get
            {
                // Yields null if the first item is not an EventSummaryViewModel.
                return Items[0] as EventSummaryViewModel;
            }
        }

        public IScreen EventDetail
        {
            get 
            {
                return Items[1];
            }
        }
        public void LogError(Exception err)
        {
            Logger.Log(err, LogLevel.Error, err.Message);
        }

        public bool HasItems
        {
            get
            {
                return _hasItems;
            }
            set
            {
                _hasItems = value;
                // Raises the notification on every assignment, even when the value is unchanged.
                NotifyOfPropertyChange(() => HasItems);
            }
        }

        private IEventAggregator EventAggregator { get; set; }

        private IOspreyShell Shell { get; set; }

        private MeterPointRegistry MeterPointRegistry { get; set; }

        /// <summary>
        /// Replaced by every non-empty EventSearchCriteria received while active, and passed to
        /// each new selector dialog.
        /// </summary>
        private EventSearchCriteria SearchCriteria { get; set; }

        private ClassifiedEventViewModel SelectedClassifiedEventAdapter { get; set; }
        #endregion



        #endregion
    }
}
