/*
 * Screen that hosts one event's graph detail as its conducted item and returns to the event list
 * when closed. It is exported under a named contract as a non-shared part, so each import gets its
 * own instance. On initialization it takes its title from the named EventViewerViewModel. It
 * builds a GraphDetailViewModel in Events mode for the item selected in EventEventListViewModel,
 * then activates it. TryClose closes this screen's parent in the shell and, if the graph detail
 * asks for it, switches the shell back to the events view.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Blocks.EventList;
using Osprey.Light.Client.Features.Graphs;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Views;
using Osprey.Common.Log.Silverlight;


namespace Osprey.Light.Client.Features.EventViewer
{
    [Export("EventDetailViewerViewModel.Detail", typeof(EventDetailViewerViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class EventDetailViewerViewModel : Conductor<IScreen>
    {
        #region Fields (3)

        GraphDetailViewModel _graphDetailViewModel;
        EventEventListViewModel _eventEventListViewModel;
        private bool _returnToEvents = true;
        #endregion Fields

        #region Constructors (1)

        public EventDetailViewerViewModel()
        {
        }

        #endregion Constructors

        #region Properties (1)

        public GraphDetailViewModel GraphDetailViewModel
        {
            get { return _graphDetailViewModel; }
            set
            {
                _graphDetailViewModel = value;
                // Raises the change notification on every set, even when the value is unchanged.
                NotifyOfPropertyChange(() => GraphDetailViewModel);
            }
        }

        #endregion Properties

        #region Methods (5)

        #region Protected Methods (4)

        protected override void OnInitialize()
        {
            base.OnInitialize();
            DisplayName = IoC.Get<EventViewerViewModel>("EventViewer.Detail").DisplayName;
            _eventEventListViewModel = IoC.Get<EventEventListViewModel>();
            // The selected item is read at initialization time and passed into the constructor.
            GraphDetailViewModel = new GraphDetailViewModel(GraphMode.Events, _eventEventListViewModel.SelectedItem);
            ActivateItem(GraphDetailViewModel);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
        }

        #endregion Protected Methods

        #region Public Methods (1)

        /// <summary>
        /// Closes the parent through the shell rather than calling the base TryClose.
        /// ReturnToEvents is read after the parent is closed.
        /// </summary>
        public override void TryClose()
        {
            ShellViewModel shellViewModel = (IoC.Get<IOspreyShell>() as ShellViewModel);

            shellViewModel.CloseItem(Parent);
            if (GraphDetailViewModel.ReturnToEvents)
            {
                shellViewModel.ShowEvents();
            }
        }
        #endregion Public Methods

        #endregion Methods
    }
}
