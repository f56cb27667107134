/*
 * Caliburn.Micro screen for editing the transport parameter (shown as an IP address) and the
 * auto-connect flag of the meter behind the shell's current selection. While active it listens on
 * the event aggregator and keeps the last activated meter point and meter. An
 * AddressableChangedEvent picks which of the two drives ActiveMeter through RefreshActiveMeter.
 * ActiveMeter moves its PropertyChanged hook to the new meter and loads that meter's values into
 * the editable fields, and CanApply and CanRevert compare those fields with the meter. Apply
 * snapshots the edits and sends them to the meter service; OnUpdateMeterCompleted writes the
 * snapshot back onto the meter only when the call succeeds.
 */
namespace Osprey.Light.Client.Features.Other
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Assets.Resources;
    using Caliburn.Micro;
    using Common.DataContracts;
    using Common.Framework;
    using Common.Framework.Events;
    using Common.Services.Silverlight;
    using Common.Services.Silverlight.OspreyLightServiceReference;
    using Events;
    using Features.MeterPoints;
    using Framework;
    using Interfaces;

    /// <summary>
    /// Non-shared part, so each import gets a new instance with its own selection and edit state.
    /// </summary>
    [Export("AddressBook.Detail", typeof(AddressBookViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddressBookViewModel : Screen, IHandle<AddressableChangedEvent>, IHandle<ItemActivationEvent<MeterPoint>>, IHandle<ItemActivationEvent<Meter>>
    {
        /// <summary>
        /// Holds the enum's default value until the first AddressableChangedEvent arrives.
        /// </summary>
        AddressableType _addressable;
        Meter _activeMeter;
        string _ipAddress;
        MeterPoint _selectedMeterPoint;
        Meter _selectedMeter;
        IOspreyShell _shell;

        /// <summary>
        /// Meter whose PropertyChanged is currently hooked, kept so the handler can be detached
        /// when ActiveMeter changes.
        /// </summary>
        Meter _previousActiveItem;
        IBusyWatcher _busyWatcher;
        string _busyMessage;
        bool _autoConnect;

        /// <summary>
        /// Snapshot taken by Apply; the completion handler writes these values rather than the live
        /// fields, so edits made while the request is in flight are not stored on the meter.
        /// </summary>
        Meter _pendingMeter;
        string _pendingIpAddress;
        bool _pendingAutoConnect;

        [ImportingConstructor]
        public AddressBookViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher, IOspreyShell shell)
        {
            EventAggregator = eventAggregator;
            MeterPointRegistry = meterPointRegistry;
            DisplayName = ApplicationStrings.AddressBook_Banner;
            BusyWatcher = busyWatcher;
            _shell = shell;
        }

        /// <summary>
        /// Returned as an IResult for Caliburn to run; the service call reads the pending snapshot,
        /// not the fields. Caliburn's naming convention ties the CanApply guard to this action,
        /// which keeps it unavailable while ActiveMeter is null.
        /// </summary>
        public IResult Apply()
        {
            BusyMessage = ApplicationStrings.ApplyingChanges;
            // This watch is removed at the start of OnUpdateMeterCompleted, before the error
            // check, so the busy state clears on failure as well.
            BusyWatcher.AddWatch(false, 20000);

            _pendingMeter = ActiveMeter;
            _pendingIpAddress = IpAddress;
            _pendingAutoConnect = AutoConnect;

            return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(
                    s => s.UpdateMeterAsync(
                        _pendingMeter.Id,
                        _pendingIpAddress,
                        _pendingAutoConnect
                    ),
                    OnUpdateMeterCompleted
            );
        }

        /// <summary>
        /// Discards edits by reloading both fields from ActiveMeter; guarded by CanRevert, so it
        /// only runs when there is an active meter with differing values.
        /// </summary>
        public void Revert()
        {
            IpAddress = ActiveMeter.TransportParameter;
            AutoConnect = ActiveMeter.AutoConnect;
        }

        #region Events

        protected override void OnActivate()
        {
            base.OnActivate();

            // Events are received only between activation and deactivation, so the refresh
            // re-derives ActiveMeter from whatever selection was stored before.
            EventAggregator.Subscribe(this);

            RefreshActiveMeter();
        }

        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            // Re-announced once the view exists so its binding reads the current read-only state.
            NotifyOfPropertyChange(() => IsIpAddressReadonly);
        }

        void IHandle<AddressableChangedEvent>.Handle(AddressableChangedEvent message)
        {
            // Set before refreshing so the switch in RefreshActiveMeter sees the new type.
            Addressable = message.Addressable;
            RefreshActiveMeter();
        }

        /// <summary>
        /// For an Addressable value that matches neither case, ActiveMeter keeps its previous
        /// meter. The meter point case resolves the meter through the registry.
        /// </summary>
        private void RefreshActiveMeter()
        {
            switch (Addressable)
            {
                case AddressableType.MeterPoint:
                    ActiveMeter = MeterPointRegistry.FindMeterForMeterPoint(SelectedMeterPoint);
                    break;
                case AddressableType.Meter:
                    ActiveMeter = SelectedMeter;
                    break;
            }
        }

        /// <summary>
        /// Handles the selection of new meter point in shell.
        /// </summary>
        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            SelectedMeterPoint = message.EventArgs.Item;
            RefreshActiveMeter();
        }

        /// <summary>
        /// Handles the selection of new meter in shell.
        /// </summary>
        void IHandle<ItemActivationEvent<Meter>>.Handle(ItemActivationEvent<Meter> message)
        {
            SelectedMeter = message.EventArgs.Item;
            RefreshActiveMeter();
        }

        /// <summary>
        /// Watches the active meter: a Connected change re-evaluates CanCommandInstrument, and a
        /// TransportParameter change overwrites the IpAddress field, discarding any unsaved edit.
        /// Property names are obtained from expressions through PropertyHelper.
        /// </summary>
        private void ActiveItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Framework.PropertyHelper.GetPropertyName<bool>(() => _activeMeter.Connected))
            {
                NotifyOfPropertyChange(() => CanCommandInstrument);
            }

            if (e.PropertyName == Framework.PropertyHelper.GetPropertyName<string>(() => _activeMeter.TransportParameter))
            {
                IpAddress = _activeMeter.TransportParameter;
            }
        }
        #endregion Events

        #region Properties

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }

        public String BusyMessage
        {
            get { return _busyMessage; }
            private set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        /// <summary>
        /// True only when an active meter exists and reports Connected.
        /// </summary>
        public bool CanCommandInstrument
        {
            get
            {
                return !(_activeMeter == null || !(_activeMeter.Connected));
            }
        }

        /// <summary>
        /// Gives the meter point's name or the meter's serial number, depending on Addressable;
        /// null when the matching selection is missing. IpAddress is shown only when this is
        /// non-empty.
        /// </summary>
        public String Name
        {
            get
            {
                switch (Addressable)
                {
                    case AddressableType.MeterPoint:
                        if (SelectedMeterPoint == null)
                        {
                            return null;
                        }
                        return SelectedMeterPoint.Name;
                    case AddressableType.Meter:
                        if (SelectedMeter == null)
                        {
                            return null;
                        }
                        return SelectedMeter.SerialNumber;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Only meter points have a description; the Meter case falls through to null.
        /// </summary>
        public String Description
        {
            get
            {
                switch (Addressable)
                {
                    case AddressableType.MeterPoint:
                        if (SelectedMeterPoint == null)
                        {
                            return null;
                        }
                        return SelectedMeterPoint.Description;
                    case AddressableType.Meter:
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The getter hides the stored value while Name is null or empty. Example: Addressable is
        /// Meter and SelectedMeter is null, so Name is null and IpAddress returns null even if the
        /// field holds a value.
        /// </summary>
        public String IpAddress
        {
            get
            {
                return String.IsNullOrEmpty(Name) ? null : _ipAddress;
            }
            set
            {
                _ipAddress = value;
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => CanApply);
                NotifyOfPropertyChange(() => CanRevert);
            }
        }

        /// <summary>
        /// Editing is allowed only once a meter has been resolved.
        /// </summary>
        public bool IsIpAddressReadonly
        {
            get { return ActiveMeter == null; }
        }

        public bool AutoConnect
        {
            get { return _autoConnect; }
            set
            {
                _autoConnect = value;
                NotifyOfPropertyChange(() => AutoConnect);
                NotifyOfPropertyChange(() => CanCommandInstrument);
                NotifyOfPropertyChange(() => CanApply);
                NotifyOfPropertyChange(() => CanRevert);
            }
        }

        /// <summary>
        /// True when there is an active meter and at least one field differs from it. Example: the
        /// meter has AutoConnect true and the field is false, so the second clause is false and
        /// Apply is enabled.
        /// </summary>
        public bool CanApply
        {
            get
            {
                return !(ActiveMeter == null || (IpAddress == ActiveMeter.TransportParameter && AutoConnect == ActiveMeter.AutoConnect));
            }
        }

        /// <summary>
        /// Reverting only makes sense when there are unapplied differences, which is exactly the
        /// Apply condition.
        /// </summary>
        public bool CanRevert
        {
            get { return CanApply; }
        }

        #endregion Properties

        #region Private Properties

        /// <summary>
        /// Name, Description, IpAddress and AutoConnect are re-announced because their bound values
        /// depend on this type.
        /// </summary>
        private AddressableType Addressable
        {
            get { return _addressable; }
            set
            {
                _addressable = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => Description);
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => AutoConnect);
            }
        }

        // the meter to use for commands
        private Meter ActiveMeter
        {
            get { return _activeMeter; }
            // Detaches the previous meter before hooking the new one. Because the previous meter
            // is the old value, assigning the same meter again removes and re-adds the handler, so
            // it is never attached twice. When the value is null, IpAddress and AutoConnect keep
            // their last values and are only re-announced.
            set
            {
                // stop listening to changes
                _activeMeter = value;
                if (_previousActiveItem != null)
                {
                    _previousActiveItem.PropertyChanged -= ActiveItem_PropertyChanged;
                }
                _previousActiveItem = _activeMeter;

                // start listening for changes
                if (_activeMeter != null)
                {
                    _activeMeter.PropertyChanged += ActiveItem_PropertyChanged;
                    // Loading through the setters also refreshes CanApply and CanRevert, which
                    // then evaluate to false because the fields match the meter.
                    IpAddress = _activeMeter.TransportParameter;
                    AutoConnect = _activeMeter.AutoConnect;
                }

                // notify
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => AutoConnect);
                NotifyOfPropertyChange(() => CanCommandInstrument);
                NotifyOfPropertyChange(() => IsIpAddressReadonly);
            }
        }

        /// <summary>
        /// last meter point selected from shell
        /// </summary>
        private MeterPoint SelectedMeterPoint
        {
            get { return _selectedMeterPoint; }
            // The setter only raises notifications; ActiveMeter is updated by the handlers calling
            // RefreshActiveMeter afterwards.
            set
            {
                _selectedMeterPoint = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => Description);
                NotifyOfPropertyChange(() => AutoConnect);
            }
        }

        /// <summary>
        /// last meter selected from shell
        /// </summary>
        private Meter SelectedMeter
        {
            get { return _selectedMeter; }
            set
            {
                _selectedMeter = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => Description);
                NotifyOfPropertyChange(() => AutoConnect);
            }
        }

        /// <summary>
        /// Resolves the meter for a selected meter point.
        /// </summary>
        private MeterPointRegistry MeterPointRegistry { get; set; }
        private IEventAggregator EventAggregator { get; set; }
        #endregion Private Properties

        #region Service Calls

        /// <summary>
        /// When EnsureExecuteOK reports failure, the meter is left unchanged and CanApply stays
        /// true, so the user can retry.
        /// </summary>
        private void OnUpdateMeterCompleted(AsyncCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();

            if (!ErrorHelper.EnsureExecuteOK(e))
            {
                return;
            }

            // The snapshot is written to the meter that was active at Apply time, even if the
            // selection has changed since.
            _pendingMeter.TransportParameter = _pendingIpAddress;
            _pendingMeter.AutoConnect = _pendingAutoConnect;

            // If the fields were not edited after Apply, they now match the meter, so both guards
            // become false.
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanRevert);

            TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ChangesApplied, ApplicationStrings.OkButton);
        }

        #endregion Service Calls
    }
}
