using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// Base part for event views. It forwards search criteria, result lists and selection messages
    /// to virtual hooks that derived classes override.
    /// </summary>
    public class EventSummaryViewPart : Conductor<IScreen>, IHandle<EventSearchCriteria>, IHandle<IList<ClassifiedEventViewModel>>, IHandle<EventSelectedMessage>
    {
        private IList<ClassifiedEventViewModel> _classifiedEvents;

        /// <summary>
        ///   Constructor
        /// </summary>
        /// <param name="eventAggregator">
        ///   The event aggregator.
        /// </param>
        public EventSummaryViewPart(IEventAggregator eventAggregator)
        {
            try
            {
                EventAggregator = eventAggregator;
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

       /// <summary>
        ///   Called when activating.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            // Messages are received only between activation and deactivation. Each Subscribe here
            // is paired with the Unsubscribe in OnDeactivate.
            EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Called when deactivating.
        /// </summary>
        /// <param name="close">Inidicates whether or not this instance is being closed.</param>
        /// <remarks>Caliburn will invoke Deactivate(true) when a conductor is closed by its parent conductor. A conductor is usually closed by its parent when the parent itself is being closed. It is recommended to perform view-specific cleanup logic in the OnDeactivate(bool close) method and put any general clean-up logic in Deactivate().</remarks>
        protected override void OnDeactivate(bool close)
        {
            // Unsubscribing before the base deactivation means no message published after this
            // point reaches the handlers while the part is deactivating or closed.
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        /// <summary>
        ///   Called when the search criteria has changed.
        /// </summary>
        /// <param name="e">
        ///   The search criteria.
        /// </param>
        protected virtual void OnEventSearchCriteriaChanged(EventSearchCriteria e)
        {
        }

        /// <summary>
        ///   Called when the collection of classified evvwents has changed.
        /// </summary>
        /// <param name="events">
        ///   The collection of classified evvwents.
        /// </param>
        protected virtual void OnClassifiedEventsChanged(IList<ClassifiedEventViewModel> events)
        {
            // The base implementation stores the list. An override that does not call it leaves
            // ClassifiedEvents unchanged.
            ClassifiedEvents = events;
        }

        /// <summary>
        ///   Called when the selected event has changed.
        /// </summary>
        /// <param name="selectedEvent">
        ///   The selected event.
        /// </param>
        protected virtual void OnSelectedEventChanged(ClassifiedEventViewModel selectedEvent)
        {
        }
        #region IHandle<EventSearchCriteria> Members

        ///<summary>
        ///  Called when the <see cref="EventSearchCriteria"/> changes
        ///</summary>
        ///<param name="e"> The <see cref = "EventSearchCriteria" /> </param>
        void IHandle<EventSearchCriteria>.Handle(EventSearchCriteria e)
        {
            try
            {
                OnEventSearchCriteriaChanged(e);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        #endregion

        #region IHandle<IList<ClassifiedEventViewModel>> Members

        ///<summary>
        /// The collection of classified evencts.
        ///</summary>
        ///<param name="events">The event to handle. Must not be null.</param>
        void IHandle<IList<ClassifiedEventViewModel>>.Handle(IList<ClassifiedEventViewModel> events)
        {
            // Unlike the other two handlers, this one has no catch. An exception from an override
            // of OnClassifiedEventsChanged propagates out of Handle instead of being logged.
            OnClassifiedEventsChanged(events);
        }

        #endregion

        #region IHandle<EventSelectedMessage> Members

        ///<summary>
        ///  The <see cref="EventSelectedMessage" />
        ///</summary>
        ///<param name="msg">The event to handle. Must not be null.</param>
        void IHandle<EventSelectedMessage>.Handle(EventSelectedMessage msg)
        {
            try
            {
                // A null message throws here and is logged rather than passed to
                // OnSelectedEventChanged.
                OnSelectedEventChanged(msg.Event);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        #endregion

        #region Interface

        /// <summary>
        /// Gets or sets the collection of ClassifiedEvents
        /// </summary>
        public IList<ClassifiedEventViewModel> ClassifiedEvents
        {
            get { return _classifiedEvents; }
            // Only derived classes set this directly. Change notification is raised on every set,
            // even when the same list is assigned again, so bindings re-read it.
            protected set
            {
                _classifiedEvents = value;
                NotifyOfPropertyChange(() => ClassifiedEvents);
            }
        }

        ///<summary>
        ///  Gets the event aggregator.
        ///</summary>
        public IEventAggregator EventAggregator { get; private set; }

        public void LogError(Exception ex)
        {
            Logger.Log(ex, LogLevel.Error, ex.Message);
        }

        #endregion
    }
}
