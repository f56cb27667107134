/*
 * View model for an event chronology timeline: it holds the full period and the visible period,
 * and keeps event selection in step. The constructor passes EventSearchCriteria.Empty to its own
 * criteria handler, so the base's criteria handling runs once before any search arrives. Criteria
 * changes reset both periods together. A timeline selection is handled locally first and then
 * published to other subscribers.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Features.EventViewer;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;
using Telerik.Windows.Controls.Timeline;

namespace Osprey.Light.Client.Features.EventViewer
{
	[Export(typeof(EventChronologyViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class EventChronologyViewModel : EventSummaryViewPart
	{
		#region Private Members

		private DateTime _periodStartLocal;
		private DateTime _periodEndLocal;
		private DateTime _visiblePeriodStart;
		private DateTime _visiblePeriodEnd;

		#endregion

		#region Constructor

		[ImportingConstructor]
		public EventChronologyViewModel(IEventAggregator eventAggregator)
			: base(eventAggregator)
		{
			#region initialize values

			((IHandle<EventSearchCriteria>)this).Handle(EventSearchCriteria.Empty);

			#endregion
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// These setters raise no change notification; only OnEventSearchCriteriaChanged notifies
		/// for PeriodStart and PeriodEnd.
		/// </summary>
		public DateTime PeriodStart { get { return _periodStartLocal; } set { _periodStartLocal = value; } }
		public DateTime PeriodEnd { get { return _periodEndLocal; } set { _periodEndLocal = value; } }
		public DateTime VisiblePeriodStart
		{
			get { return _visiblePeriodStart; }
			set
			{
				_visiblePeriodStart = value;

				NotifyOfPropertyChange(() => VisiblePeriodStart);
			}
		}
		public DateTime VisiblePeriodEnd
		{
			get { return _visiblePeriodEnd; }
			set
			{
				_visiblePeriodEnd = value;

				NotifyOfPropertyChange(() => VisiblePeriodEnd);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The `as` cast yields null for a data item that is not a ClassifiedEventViewModel. A null
		/// newSelection throws here, and the error reaches HandleError.
		/// </summary>
		public void TimelineDataItemChanged(TimelineDataItem newSelection)
		{
			try
			{
				var message = new EventSelectedMessage(newSelection.DataItem as ClassifiedEventViewModel);

				((IHandle<EventSelectedMessage>)this).Handle(message);
				// Publishing after the local handle means this view's own selection is updated
				// before other subscribers react.
				EventAggregator.Publish(message);
			}
			catch (Exception exp)
			{
				HandleError(exp);
			}
		}

		#endregion

		#region Event Handlers

		protected override void OnEventSearchCriteriaChanged(EventSearchCriteria e)
		{
			try
			{
				// With empty criteria, the window runs from one day before now to one day after,
				// in local time. For example, at noon it spans noon yesterday to noon tomorrow.
				if (e == EventSearchCriteria.Empty)
				{
					_periodStartLocal = DateTime.Now.Subtract(TimeSpan.FromDays(1));
					// The visible range is reset to the full period on every criteria change.
					_visiblePeriodStart = _periodStartLocal;
					_periodEndLocal = DateTime.Now.Add(TimeSpan.FromDays(1));
					_visiblePeriodEnd = _periodEndLocal;
				}
				else
				{
					_periodStartLocal = e.PeriodStartLocal;
					_visiblePeriodStart = _periodStartLocal;
					_periodEndLocal = e.PeriodEndLocal;
					_visiblePeriodEnd = _periodEndLocal;
				}

				// The fields were set directly, bypassing the setters, so all four properties are
				// notified here.
				NotifyOfPropertyChange(() => PeriodStart);
				NotifyOfPropertyChange(() => PeriodEnd);
				NotifyOfPropertyChange(() => VisiblePeriodStart);
				NotifyOfPropertyChange(() => VisiblePeriodEnd);
			}
			catch (Exception exp)
			{
				HandleError(exp);
			}
		}

		protected override void OnSelectedEventChanged(ClassifiedEventViewModel sender)
		{
			try
			{
				// Every flag is cleared before one is set. If sender is not in the list, including
				// when it is null, nothing stays selected.
				foreach (ClassifiedEventViewModel eventVm in ClassifiedEvents)
				{
					eventVm.IsSelected = false;
				}

				int index = ClassifiedEvents.IndexOf(sender);

				if (index != -1)
					ClassifiedEvents[index].IsSelected = true;
			}
			catch (Exception exp)
			{
				HandleError(exp);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Logs the error, then shows it in a modal ErrorWindow.
		/// </summary>
		public void HandleError(Exception e)
		{
			Logger.Log(e, LogLevel.Error, e.Message);
			new ErrorWindow(e).ShowDialog();
		}

		#endregion
	}
}
