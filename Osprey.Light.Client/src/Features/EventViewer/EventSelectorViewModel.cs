/*
 * View model for a dialog that picks the criteria for an event search: meter point, period start,
 * duration, a from-last-event flag and a classification standard. The constructor seeds its fields
 * from an existing EventSearchCriteria. The list of classification standards arrives from a web
 * service call, started on activation or when the list is first read while still empty. Select
 * publishes new criteria through the event aggregator and closes. Cancel publishes
 * EventSearchCriteria.Empty and closes. The aggregator subscription made in OnActivate is dropped
 * in OnDeactivate.
 */
using System;
using System.Windows.Input;
using SilverlightControls = System.Windows.Controls;

using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventSelectorViewModel : Screen, IHandle<MeterPointActivationEvent>
    {
        #region Fields

        private IList<ClassificationStandard> _classificationStandards;
        private ClassificationStandardType _classificationStandardType;
        private DateTime _periodStart;
        private bool _fromLastEvent;
        private int _meterPointId;
        private int myVar;

        #endregion

        #region Constructors

        /// <summary>
        /// A missing meter point becomes id 0 and a missing standard defaults to NRS048_2007. Any
        /// exception is shown in an error window instead of being thrown, so the object still
        /// exists with whatever was set before the failure.
        /// </summary>
        public EventSelectorViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, EventSearchCriteria searchCriteria)
        {
            try
            {
                EventAggregator = eventAggregator;
                MeterPointRegistry = meterPointRegistry;
                MeterPointId = searchCriteria.MeterPoint == null ? 0 : searchCriteria.MeterPoint.Id;
                PeriodStart = searchCriteria.PeriodStartLocal;
                PeriodDuration = searchCriteria.PeriodDurationInDays;
                ClassificationStandardType = searchCriteria.ClassificationStandard == null ? ClassificationStandardType.NRS048_2007 : searchCriteria.ClassificationStandard.Type;
                DisplayName = ApplicationStrings.EventSelector_WindowTitle;
            }
            catch (System.Exception e)
            {
                ShowErrorWindow(e);
            }
        }

        #endregion
		
		#region Properties

        public MeterPointRegistry MeterPointRegistry { get; set; }

        
        public int MyProperty
        {
            get { return myVar; }
            set { myVar = value; }
        }


        public IList<ClassificationStandard> ClassificationStandards
        {
            get
            {
                // While the list is null, each read starts another load and returns null. The
                // bound value only fills in once the web service result reaches the private
                // setter.
                if (_classificationStandards == null)
                {
                    LoadAsync().Run();
                }

                return _classificationStandards;
            }
            private set
            {
                _classificationStandards = value;
                NotifyOfPropertyChange(() => ClassificationStandards);
                // Raising ClassificationStandardType as well lets a selection bound to this list
                // be matched again against the newly loaded items.
                NotifyOfPropertyChange(() => ClassificationStandardType);
            }
        }

        public int MeterPointId
        {
            get { return _meterPointId; }
            set
            {
                // MeterPointId raises a change only for CanSelect, not for itself.
                if (_meterPointId == value)
                    return;

                _meterPointId = value;
                NotifyOfPropertyChange(() => CanSelect);
            }
        }

        public DateTime PeriodStart
        {
            get { return _periodStart; }
            set
            {
                if (_periodStart == value)
                    return;

                _periodStart = value;
                NotifyOfPropertyChange(() => PeriodStart);
            }
        }

        public bool FromLastEvent
        {
            get { return _fromLastEvent; }
            set
            {
                if (_fromLastEvent == value)
                    return;

                _fromLastEvent = value;
                NotifyOfPropertyChange(() => FromLastEvent);
            }
        }

        /// <summary>
        /// Plain property with no change notification, so the view does not hear about changes made
        /// from code.
        /// </summary>
        public int PeriodDuration { get; set; }

        public ClassificationStandardType ClassificationStandardType
        {
            get { return _classificationStandardType; }
            set
            {
                if (_classificationStandardType == value)
                    return;

                _classificationStandardType = value;
                NotifyOfPropertyChange(() => ClassificationStandardType);
                NotifyOfPropertyChange(() => CanSelect);
            }
        }

        public bool CanSelect
        {
            // Both conditions must hold. With the id 0 that the constructor uses when there is no
            // meter point, selection stays disabled unless the registry returns a point for id 0.
            get { return MeterPointRegistry.FindMeterPointForId(MeterPointId) != null && ClassificationStandardType != ClassificationStandardType.Unknown; }
        }
        private IEventAggregator EventAggregator { get; set; }

        #endregion

        #region Methods

        protected override void OnActivate()
        {
            base.OnActivate();
            // The subscription lets the Handle method below receive meter point activation events
            // while the dialog is active.
            EventAggregator.Subscribe(this);

            // The load runs on every activation, so the list is fetched again each time the dialog
            // opens.
            LoadAsync().Run();
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            (view as EventSelectorView).KeyDown += EventSelectorViewModel_KeyDown;
        }

        void EventSelectorViewModel_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return acts as a shortcut for Select, but only when the same CanSelect check that
            // governs the Select action passes.
            if (CanSelect && e.Key == Key.Return)
            {
                Select();
            }

        }
        protected override void OnDeactivate(bool close)
        {
            (this.GetView() as System.Windows.Controls.UserControl).KeyDown -= EventSelectorViewModel_KeyDown;
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        public void Select()
        {
            try
            {
                // FindClassificationStandard returns null if the list has not loaded yet, so the
                // published criteria can carry no standard.
                EventAggregator.Publish(new EventSearchCriteria(MeterPointRegistry.FindMeterPointForId(MeterPointId), PeriodStart, FromLastEvent, PeriodDuration, FindClassificationStandard(ClassificationStandardType)));
                TryClose();
            }
            catch (System.Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        public void Cancel()
        {
            try
            {
                // Publishing Empty rather than nothing gives subscribers an explicit signal that
                // the dialog was dismissed.
                EventAggregator.Publish(EventSearchCriteria.Empty);
                TryClose();
            }
            catch (System.Exception e)
            {
                ShowErrorWindow(e);
            }
        }

        void IHandle<MeterPointActivationEvent>.Handle(MeterPointActivationEvent e)
        {
            // An activation can change what FindMeterPointForId returns, so CanSelect is re-raised
            // for the view to query it again.
            NotifyOfPropertyChange(() => CanSelect);
        }

        private IEnumerable<IResult> LoadAsync()
        {
            // One-step coroutine: the result is assigned through the ClassificationStandards
            // setter, which raises the change notifications.
            yield return new WebServiceResult<List<ClassificationStandard>>(s => s.ListClassificationStandards(), e => ClassificationStandards = e.Result);
        }

        private ClassificationStandard FindClassificationStandard(ClassificationStandardType type)
        {
            // A null or empty list gives null. SingleOrDefault throws if two standards share a
            // type, and when called from Select that exception reaches the error dialog there.
            if (ClassificationStandards == null || ClassificationStandards.Count == 0)
                return null;

            return ClassificationStandards.SingleOrDefault(cs => cs.Type == type);
        }

        private void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            // This overload logs only the message of the wrapped error, while the Exception
            // overload also passes the exception itself to the logger.
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        private void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }

        #endregion
    }
}
