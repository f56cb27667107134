/*
 * Hosts a screen that listens on the event aggregator only while it is active and receives three
 * kinds of message: search criteria, a list of classified events and a selected event. Each
 * handler forwards its payload to a protected virtual hook, so a subclass changes the behaviour by
 * overriding the hook rather than the handler. Only the list hook does anything by default: it
 * stores the list in ClassifiedEvents, which notifies bound views. Exceptions from the constructor
 * and from the criteria and selection handlers are logged and swallowed.
 */
using Caliburn.Micro;
using Newtonsoft.Json.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using System;
using System.Collections.Generic;
using Telerik.Windows.Data;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventSummaryViewPart : Conductor<IScreen>, IHandle<EventSearchCriteria>, IHandle<IList<ClassifiedEventViewModel>>, IHandle<EventSelectedMessage>
    {
        #region Fields
        /// <summary>
        /// Backing store for ClassifiedEvents; it stays null until the first list message arrives.
        /// </summary>
        private IList<ClassifiedEventViewModel> _classifiedEvents;
        #endregion

        #region Constructors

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

        #endregion

        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscribing here and unsubscribing in OnDeactivate means messages published while
            // this screen is inactive are never delivered to it.
            this.EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            this.EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        #region Public virtual methods

        /// <summary>
        /// Does nothing by default; subclasses override it to react to new search criteria.
        /// </summary>
        protected virtual void OnEventSearchCriteriaChanged(EventSearchCriteria e)
        {
        }

        /// <summary>
        /// A subclass that overrides this without calling base leaves ClassifiedEvents unchanged.
        /// </summary>
        protected virtual void OnClassifiedEventsChanged(IList<ClassifiedEventViewModel> events)
        {
            this.ClassifiedEvents = events;
        }

     



        /// <summary>
        /// Does nothing by default; it receives the event carried by an EventSelectedMessage.
        /// </summary>
        protected virtual void OnSelectedEventChanged(ClassifiedEventViewModel selectedEvent)
        {
        }

        #endregion

        #region Public Interface

        #region IHandlers
        void IHandle<EventSearchCriteria>.Handle(EventSearchCriteria e)
        {
            try
            {
                this.OnEventSearchCriteriaChanged(e);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// There is no try/catch here, so an exception thrown by an override reaches the code that
        /// published the message.
        /// </summary>
        void IHandle<IList<ClassifiedEventViewModel>>.Handle(IList<ClassifiedEventViewModel> events)
        {
            this.OnClassifiedEventsChanged(events);
        }

        void IHandle<EventSelectedMessage>.Handle(EventSelectedMessage msg)
        {
            try
            {
                OnSelectedEventChanged(msg.Event);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }


        }



        #endregion

        #region Properties



        public IList<ClassifiedEventViewModel> ClassifiedEvents
        {
            get
            {
                return _classifiedEvents;
            }
            protected set
            {
                _classifiedEvents = value;
                // Raises the notification on every assignment, even when the same list reference
                // is assigned again.
                NotifyOfPropertyChange(() => ClassifiedEvents);
            }
        }
        /// <summary>
        /// Assigned once in the constructor; the private setter keeps subclasses and callers from
        /// replacing it.
        /// </summary>
        public IEventAggregator EventAggregator { get; private set; }

        #endregion

        #region Other public methods

        /// <summary>
        /// Logs at error level, using the exception's own message as the log text.
        /// </summary>
        public void LogError(Exception ex)
        {
            Logger.Log(ex, LogLevel.Error, ex.Message);
        }

        #endregion

        #endregion
    }
}
