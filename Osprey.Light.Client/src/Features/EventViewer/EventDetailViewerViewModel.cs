/*
 * Conductor that shows one graph detail screen for the event selected in the event list. On
 * initialization it takes its display name from the "EventViewer.Detail" EventViewerViewModel. It
 * reads the selected item from the resolved EventEventListViewModel, builds a GraphDetailViewModel
 * in Events mode and activates it. TryClose does not call the base; it closes this view model's
 * Parent through the shell and may return to the events view.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Features.EventViewer;
using Osprey.Light.Client.Features.Graphs;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Interfaces;
using Telerik.Charting;

namespace Osprey.Light.Client.Features.EventViewer
{
	/// <summary>
	/// Exported under a named contract. NonShared means each resolve gets a new instance.
	/// </summary>
	[Export("EventDetailViewerViewModel.Detail",
			 typeof(EventDetailViewerViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class EventDetailViewerViewModel : Conductor<IScreen>
	{
		private GraphDetailViewModel _graphDetailViewModel;
		private EventEventListViewModel _eventEventListViewModel;

		#region Constructor

		public EventDetailViewerViewModel()
		{
		}

		#endregion

		#region Public Members

		public GraphDetailViewModel GraphDetailViewModel
		{
			get { return _graphDetailViewModel; }
			set { _graphDetailViewModel = value; NotifyOfPropertyChange(() => GraphDetailViewModel); }
		}

		#endregion

		#region Events

		protected override void OnInitialize()
		{
			base.OnInitialize();
			DisplayName = IoC.Get<EventViewerViewModel>("EventViewer.Detail").DisplayName;

			_eventEventListViewModel = IoC.Get<EventEventListViewModel>();
			// The selected item is read once, at initialization; this code does not pass on later
			// selection changes.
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

		/// <summary>
		/// dialogResult is ignored. If the resolved shell is not a ShellViewModel, shellVm is null
		/// and the next line throws.
		/// </summary>
		public override void TryClose(bool? dialogResult)
		{
			ShellViewModel shellVm = IoC.Get<IOspreyShell>() as ShellViewModel;
			shellVm.CloseItem(Parent);

			// ReturnToEvents is read after the parent is closed, and decides whether the shell
			// shows the events view again.
			if (GraphDetailViewModel.ReturnToEvents)
				shellVm.ShowEvents();
		}

		#endregion
	}
}
