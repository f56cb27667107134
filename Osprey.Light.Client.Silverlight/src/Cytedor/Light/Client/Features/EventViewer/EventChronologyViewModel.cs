/*
 * Drives a timeline of classified events. It keeps the full period and the visible window, both in
 * local time, and keeps item selection in step. At construction it passes
 * EventSearchCriteria.Empty to its own criteria handler. A criteria change resets both ranges and
 * raises change notifications for all four period properties; empty criteria fall back to a
 * two-day window around the current time. A timeline click becomes an EventSelectedMessage that is
 * handled locally and then published through the event aggregator. Errors in these handlers are
 * logged and shown in a modal error window.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;
using Telerik.Windows.Controls.Timeline;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Views;
using Osprey.Common.Log.Silverlight;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// ViewModel that supports the chornological timeline view of an event collection
    /// </summary>
    [Export(typeof(EventChronologyViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class EventChronologyViewModel : EventSummaryViewPart
    {
        /// <summary>
        /// Full timeline period in local time; set only from search criteria and exposed read-only
        /// through PeriodStart and PeriodEnd.
        /// </summary>
        private DateTime _periodStartLocal;
        private DateTime _periodEndLocal;

        /// <summary>
        /// Currently visible sub-range; reset to the full period on every criteria change, and
        /// afterwards changeable through the public setters.
        /// </summary>
        private DateTime _visiblePeriodStart;
        private DateTime _visiblePeriodEnd;

        /// <summary>
        /// Constructor that registers this view model with the EventSummaryView parent
        /// </summary>
        [ImportingConstructor]
        public EventChronologyViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            ((IHandle<EventSearchCriteria>)this).Handle(EventSearchCriteria.Empty);
        }

        #region Balance/Flow Direction members

        #region SelectedItem handling
        /// <summary>
        /// Receives the timeline's newly selected item; if its DataItem is not a
        /// ClassifiedEventViewModel, the message carries null.
        /// </summary>
        public void TimelineDataItemChanged(TimelineDataItem newSelection)
        {
            try
            {
                var message = new EventSelectedMessage(newSelection.DataItem as ClassifiedEventViewModel);
                ((IHandle<EventSelectedMessage>)this).Handle(message);
                // Published after the local Handle call so other parts of the event summary
                // receive the same selection.
                EventAggregator.Publish(message);
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        #endregion

        #endregion

        #region PropertyChanged Notifications

        protected override void OnEventSearchCriteriaChanged(EventSearchCriteria e)
        {
            try
            {
                // Empty criteria carry no period, so a default is built: at 12:00 the range runs
                // from 12:00 the previous day to 12:00 the next day, local time.
                if (e == EventSearchCriteria.Empty)
                {
                    //provide a default range for the control
                    _periodStartLocal = DateTime.Now - TimeSpan.FromDays(1);
                    _visiblePeriodStart = _periodStartLocal;

                    _periodEndLocal = DateTime.Now + TimeSpan.FromDays(1);
                    _visiblePeriodEnd = _periodEndLocal;
                }
                else
                {
                    _periodStartLocal = e.PeriodStartLocal;
                    _visiblePeriodStart = _periodStartLocal;

                    _periodEndLocal = e.PeriodEndLocal;
                    _visiblePeriodEnd = _periodEndLocal;
                }

                // Raised only after all four fields are assigned, so any handler reading one
                // property sees the whole range already updated.
                NotifyOfPropertyChange(() => PeriodStart);
                NotifyOfPropertyChange(() => PeriodEnd);

                NotifyOfPropertyChange(() => VisiblePeriodStart);
                NotifyOfPropertyChange(() => VisiblePeriodEnd);
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        protected override void OnSelectedEventChanged(ClassifiedEventViewModel sender)
        {
            try
            {
                // Every event is cleared first so that this method leaves only the matched event
                // selected; IsSelected raises a notification only when its value actually changes.
                foreach (var item in ClassifiedEvents)
                {
                    item.IsSelected = false;
                }

                //select the new one

                int index = ClassifiedEvents.IndexOf(sender);

                // IndexOf gives -1 when sender isn't in the list, which leaves nothing selected.
                if (index != -1)
                {
                    ClassifiedEvents[index].IsSelected = true;
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        #endregion

        #region User Interface Members

        public DateTime PeriodStart
        {
            get { return _periodStartLocal; }
        }

        public DateTime PeriodEnd
        {
            get { return _periodEndLocal; }
        }

        public DateTime VisiblePeriodStart
        {
            get { return _visiblePeriodStart; }
            // There is no equality check, so every assignment raises a notification even when the
            // value is unchanged.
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

        /// <summary>
        /// Logs the exception first, then blocks on a modal ErrorWindow.
        /// </summary>
        public void HandleError(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }

        #endregion
    }


}
