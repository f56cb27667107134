/*
 * Shows and edits the address settings (the IP address in TransportParameter and the AutoConnect
 * flag) of whichever meter is in focus, and sends the edits to a web service. Activation events
 * from the event aggregator store a selected meter point or a selected meter. An
 * AddressableChangedEvent chooses which of the two supplies the active meter, and
 * RefreshActiveMeter works it out again after every such event. Edits live in _ipAddress and
 * _autoConnect until Apply sends them or Revert copies the meter's values back. Events are only
 * received between OnActivate and OnDeactivate.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Interfaces;

namespace Osprey.Light.Client.Features.Other
{
    using Meter = Osprey.Common.DataContracts.Meter;

    /// <summary>
    /// NonShared creation gives every import its own instance, each with its own selection state
    /// and its own aggregator subscription.
    /// </summary>
    [Export("AddressBook.Detail", typeof(AddressBookViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddressBookViewModel : Screen,
        IHandle<AddressableChangedEvent>,
        IHandle<ItemActivationEvent<MeterPoint>>,
        IHandle<ItemActivationEvent<Meter>>
    {
        private AddressableType _addressable;
        private Meter _activeMeter;
        private string _ipAddress;
        private MeterPoint _selectedMeterPoint;
        private Meter _selectedMeter;
        private IOspreyShell _shell;
        /// <summary>
        /// Holds the meter whose PropertyChanged handler is attached. The ActiveMeter setter
        /// detaches the handler from it before it is replaced, so at most one meter feeds
        /// ActiveItem_PropertyChanged at a time.
        /// </summary>
        private Meter _previousActiveItem;
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private bool _autoConnect;

        [ImportingConstructor]
        public AddressBookViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher, IOspreyShell shell)
        {
            EventAggregator = eventAggregator;
            MeterPointRegistry = meterPointRegistry;
            DisplayName = ApplicationStrings.AddressBook_Banner;
            BusyWatcher = busyWatcher;
            _shell = shell;
        }

        public IResult Apply()
        {
            BusyMessage = ApplicationStrings.ApplyingChanges;
            BusyWatcher.AddWatch(false, 20000);
            // The meter and the values sent are kept for the reply, which may come after another
            // meter has been selected.
            var meter = ActiveMeter;
            var ipAddress = IpAddress;
            var autoConnect = AutoConnect;

            // The reply callback always removes the busy watch. Only on success does it write the
            // sent values onto the captured meter; after that CanApply compares equal values and
            // turns false unless the user has edited again.
            return new WebServiceResult(s => s.UpdateMeter(meter.Id, ipAddress, autoConnect),
                e =>
                {
                    BusyWatcher.RemoveWatch();
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        // If this meter is still active, this assignment also raises
                        // PropertyChanged, and ActiveItem_PropertyChanged copies the same value
                        // into IpAddress.
                        meter.TransportParameter = ipAddress;
                        meter.AutoConnect = autoConnect;
                        NotifyOfPropertyChange(() => CanApply);
                        NotifyOfPropertyChange(() => CanRevert);
                        TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ChangesApplied, ApplicationStrings.OkButton);
                    }
                });
        }

        /// <summary>
        /// Needs a non-null ActiveMeter; the view offers it through CanRevert, which is false
        /// without one. Both setters raise CanApply and CanRevert, and these become false once the
        /// values match.
        /// </summary>
        public void Revert()
        {
            IpAddress = ActiveMeter.TransportParameter;
            AutoConnect = ActiveMeter.AutoConnect;
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // Events sent while the screen is inactive are not received. RefreshActiveMeter
            // rebuilds the active meter from the last stored selection, so activation starts from
            // current state.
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
            NotifyOfPropertyChange(() => IsIpAddressReadonly);
        }

        void IHandle<AddressableChangedEvent>.Handle(AddressableChangedEvent message)
        {
            Addressable = message.Addressable;
            RefreshActiveMeter();
        }

        /// <summary>
        /// For an Addressable value other than these two, ActiveMeter keeps its previous meter. In
        /// meter point mode the registry maps the selected point to its meter, which may come back
        /// null.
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

        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            SelectedMeterPoint = message.EventArgs.Item;
            RefreshActiveMeter();
        }

        void IHandle<ItemActivationEvent<Meter>>.Handle(ItemActivationEvent<Meter> message)
        {
            SelectedMeter = message.EventArgs.Item;
            RefreshActiveMeter();
        }

        /// <summary>
        /// Attached only to the current active meter. A TransportParameter change overwrites
        /// IpAddress with the meter's new value, which drops any edit that has not been applied.
        /// </summary>
        private void ActiveItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _activeMeter.Connected))
            {
                NotifyOfPropertyChange(() => CanCommandInstrument);
            }
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _activeMeter.TransportParameter))
            {
                IpAddress = _activeMeter.TransportParameter;
            }
        }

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

        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }
            private set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        public bool CanCommandInstrument
        {
            get { return _activeMeter != null && _activeMeter.Connected; }
        }

        /// <summary>
        /// Gives the meter point's name in meter point mode and the meter's serial number in meter
        /// mode. It is null when nothing is selected or the mode is neither.
        /// </summary>
        public string Name
        {
            get
            {
                switch (Addressable)
                {
                    case AddressableType.MeterPoint:
                        return SelectedMeterPoint?.Name;
                    case AddressableType.Meter:
                        return SelectedMeter?.SerialNumber;
                }
                return null;
            }
        }

        public string Description
        {
            get
            {
                switch (Addressable)
                {
                    case AddressableType.MeterPoint:
                        return SelectedMeterPoint?.Description;
                }
                return null;
            }
        }

        public string IpAddress
        {
            // Hides the stored value while Name is null or empty, so with no selection the field
            // reads null even though _ipAddress still holds the last value.
            get { return string.IsNullOrEmpty(Name) ? null : _ipAddress; }
            set
            {
                _ipAddress = value;
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => CanApply);
                NotifyOfPropertyChange(() => CanRevert);
            }
        }

        public bool IsIpAddressReadonly
        {
            get
            {
                return ActiveMeter == null;
            }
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

        public bool CanApply
        {
            // True when either edited value differs from the meter. For example, if the meter has
            // AutoConnect true and the user clears the box, CanApply turns true; ticking it again
            // turns it back to false.
            get { return ActiveMeter != null && (IpAddress != ActiveMeter.TransportParameter || AutoConnect != ActiveMeter.AutoConnect); }
        }

        public bool CanRevert
        {
            get
            {
                // Revert is offered exactly when there are unsent edits.
                return CanApply;
            }
        }

        private AddressableType Addressable
        {
            get { return _addressable; }
            // Changing the mode does not change the active meter by itself; the
            // AddressableChangedEvent handler calls RefreshActiveMeter right after this.
            set
            {
                _addressable = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => Description);
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => AutoConnect);
            }
        }

        private Meter ActiveMeter
        {
            get { return _activeMeter; }
            // The order matters. The handler is detached from the old meter before
            // _previousActiveItem is moved on, otherwise it could never be detached. Setting the
            // same meter twice detaches it and attaches it again, so it stays attached once.
            set
            {
                _activeMeter = value;

                if (_previousActiveItem != null) _previousActiveItem.PropertyChanged -= ActiveItem_PropertyChanged;

                _previousActiveItem = _activeMeter;

                // A null meter leaves the edited values as they were. The notifications below
                // still fire, and IsIpAddressReadonly turns true.
                if (_activeMeter != null)
                {
                    _activeMeter.PropertyChanged += ActiveItem_PropertyChanged;
                    IpAddress = _activeMeter.TransportParameter;
                    AutoConnect = _activeMeter.AutoConnect;
                }
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => AutoConnect);
                NotifyOfPropertyChange(() => CanCommandInstrument);
                NotifyOfPropertyChange(() => IsIpAddressReadonly);
            }
        }

        private MeterPoint SelectedMeterPoint
        {
            get { return _selectedMeterPoint; }
            // Name, IpAddress, Description and AutoConnect all depend on the selection, so the
            // view is told to read them again even before the active meter is recomputed.
            set
            {
                _selectedMeterPoint = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => IpAddress);
                NotifyOfPropertyChange(() => Description);
                NotifyOfPropertyChange(() => AutoConnect);
            }
        }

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

        private MeterPointRegistry MeterPointRegistry { get; set; }
        private IEventAggregator EventAggregator { get; set; }

        #endregion
    }
}
