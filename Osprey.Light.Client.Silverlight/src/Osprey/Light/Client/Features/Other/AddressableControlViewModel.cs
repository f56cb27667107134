using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using ResourceStrings = Osprey.Light.Client.Assets.Resources.ApplicationStrings;
using Osprey.Common.Constants;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Other
{
    /// <summary>
    /// Represents the presentation logic for the <see cref="AddressableControlView"/> view type.
    /// </summary>
    /// <remarks>Project: Osprey.Light.Client, 
    /// Assembly: Osprey.Light.Client, 
    /// File path: Features/Other/AddressableControlViewModel.cs
    /// </remarks>
    [Export("AddressBook.Controls,Download.Controls,ManageInstrument.Controls,UpdateFirmware.Controls,TimedRecording.Controls", typeof(AddressableControlViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AddressableControlViewModel : Screen, IHandle<AddressableChangedEvent>, 
        IHandle<ItemActivationEvent<MeterPoint>>, IHandle<ItemActivationEvent<Meter>>
    {
        #region Fields

        private Meter _activeMeter;
        private bool _connectAllAutoOnly = true;
        private bool _forceConnect;
        private bool _isEnabled = true;
        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressableControlViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="meterPointRegistry">The <see cref="MeterPointRegistry"/> for the application.</param>
        [ImportingConstructor]
        public AddressableControlViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry)
        {
            // Both dependencies come from MEF; the instance is NonShared, so every screen that
            // imports a controls panel gets its own subscriber.
            EventAggregator = eventAggregator;
            MeterPointRegistry = meterPointRegistry;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the auto-only flag sent with the connect-all request.
        /// </summary>
        public bool ConnectAllAutoOnly
        {
            get { return _connectAllAutoOnly; }
            set
            {
                // Raises change notification even when the value is unchanged; ConnectAll reads
                // this field when the request is made, not when it is bound.
                _connectAllAutoOnly = value;
                NotifyOfPropertyChange(() => ConnectAllAutoOnly);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a reverse connect is forced.
        /// </summary>
        public bool ForceConnect
        {
            get { return _forceConnect; }
            set
            {
                _forceConnect = value;
                NotifyOfPropertyChange(() => ForceConnect);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the currently controlled meter can connect directly.
        /// </summary>
        /// <value>
        /// <c>true</c> if the currently controlled meter is not Connected and has a TransportParameter; <c>false</c> otherwise.
        /// </value>
        public bool CanConnect
        {
            // Caliburn.Micro pairs this guard with the Connect method by name, so the button's
            // enabled state follows this expression. A null or empty TransportParameter keeps the
            // button disabled.
            get { return ActiveMeter != null && !ActiveMeter.Connected && !string.IsNullOrEmpty(ActiveMeter.TransportParameter);}
        }

        /// <summary>
        /// Gets a value indicating whether the currently controlled meter can reverse connect.
        /// </summary>
        /// <value>
        /// <c>true</c> if the currently controlled meter is CanConnect and not IsLegacyInstrument; <c>false</c> otherwise.
        /// </value>
        public bool CanReverseConnect
        {
            // The null check is redundant after CanConnect, which already requires a meter, but it
            // keeps the expression safe if CanConnect changes.
            get { return CanConnect && (ActiveMeter == null || !ActiveMeter.IsLegacyInstrument); }
        }

        /// <summary>
        /// Gets a value indicating whether the currently controlled meter can disconnect.
        /// </summary>
        /// <value>
        /// <c>true</c> if the currently controlled meter is Connected; <c>false</c> otherwise.
        /// </value>
        public bool CanDisconnect
        {
            // A meter that is not Connected cannot be disconnected, so CanConnect and
            // CanDisconnect are never true together.
            get { return ActiveMeter != null && ActiveMeter.Connected; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="AddressableControlViewModel"/> is editable.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                NotifyOfPropertyChange(() => IsEnabled);
            }
        }

        private AddressableType Addressable { get; set; }
        private Meter ActiveMeter
        {
            get { return _activeMeter; }
            set
            {
                // Detaches the handler from the previous meter before switching, so a meter that
                // is no longer active cannot keep raising UI revalidation or stay referenced by
                // this view model.
                if (PrevActiveMeter != null)
                { PrevActiveMeter.PropertyChanged -= ActiveMeter_PropertyChanged; }

                _activeMeter = value;
                
                if (_activeMeter != null)
                { _activeMeter.PropertyChanged += ActiveMeter_PropertyChanged; }

                // PrevActiveMeter mirrors the active meter so OnDeactivate can detach the handler.
                PrevActiveMeter = _activeMeter;
                // The Can* guards depend on the meter itself, so they are re-raised whenever it is
                // replaced, including when it is replaced by null.
                ValidateUserInterface();
            }
        }
        private void ActiveMeter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the two properties read by the Can* guards trigger revalidation; other meter
            // changes are ignored.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _activeMeter.Connected)
                || e.PropertyName == PropertyHelper.GetPropertyName(()=> _activeMeter.TransportParameter))
            { ValidateUserInterface(); }
        }

        private Meter PrevActiveMeter { get; set; }
        private MeterPoint SelectedMeterPoint { get; set; }
        private Meter SelectedMeter { get; set; }
        private MeterPointRegistry MeterPointRegistry { get; set; }
        private IEventAggregator EventAggregator { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Bind to this method to connect the currently controlled meter through its assigned gateway.
        /// </summary>
        /// <returns>An <see cref="IResult"/> that can be used to asynchronously connects the currently controlled meter;
        /// <see cref="Connect"/>.
        /// </returns>
        public IResult Connect()
        {
            // Captured before the async call so the failure message names the meter that was
            // targeted, even if ActiveMeter changes before completion.
            var serialNumber = ActiveMeter.SerialNumber;
            return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>
            (
                s => s.ConnectAsync(ActiveMeter, ServerGatewayTypes.Unknown),
                e =>
                {
                    // Matches on the message text, case-insensitively, to show a friendly alert
                    // for this failure; any other error goes through the standard handler.
                    if (e.Error != null && e.Error.Message.ToLower().Contains("unable to connect to instrument"))
                    {
                        TelerikWindowManager.Alert(
                            ResourceStrings.Error,
                            string.Format(
                                ResourceStrings.AddressableControlView_ConnectFailure_Error_Message,
                                serialNumber),
                            ResourceStrings.OkButton);
                    }
                    else
                    {
                        ErrorHelper.EnsureExecuteOK(e);
                    }
                }
            );
        }

        /// <summary>
        /// Bind to this method to avail connection of the currently controlled meter through its assigned gateway.
        /// </summary>
        public IResult ReverseConnect()
        {
            // Sends the meter's TransportParameter, not the meter, asking it to call back;
            // ForceConnect is read when the request is made.
            return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>
            (
                s => s.SendAvailabilityAsync(ActiveMeter.TransportParameter, ForceConnect, ServerGatewayTypes.Unknown, 27031),
                e => ErrorHelper.EnsureExecuteOK(e)
            );
        }

        /// <summary>
        /// Bind to this method to disconnect the currently controlled meter.
        /// </summary>
        public IResult Disconnect()
        {
            return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>
                (
                    s => s.DisconnectAsync(ActiveMeter),
                    e => ErrorHelper.EnsureExecuteOK(e)
                );
        }

        /// <summary>
        /// Bind to this method to invoke the Gateway Discovery action on the server to discover meters.
        /// </summary>
        public IResult Discover()
        {
            return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>
            (
                s => s.DiscoverMetersAsync(ServerGatewayTypes.Unknown),
                e => ErrorHelper.EnsureExecuteOK(e)
            );
        }

        /// <summary>
        /// Bind to this method to intitiate registry's connect-request to all relevant gateways.
        /// </summary>
        public IResult ConnectAll()
        {
            return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>
            (
                s => s.ConnectAllAsync(ConnectAllAutoOnly),
                e => ErrorHelper.EnsureExecuteOK(e)
            );
        }

        /// <summary>
        /// Bind to this method to start listening to events.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            // Events are handled only while the screen is active, so selection changes made while
            // it is inactive are not seen here.
            EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Bind to this method to stop listening to events.
        /// </summary>
        /// <param name="close"><see langword="true"/> if this instance is closing; otherwise, <see langword="false"/>.</param>
        protected override void OnDeactivate(bool close)
        {
            // Detaches from the active meter so a deactivated screen stops reacting to its
            // changes; after reactivation the handler is attached again only when ActiveMeter is
            // next set.
            if (PrevActiveMeter != null)
            { PrevActiveMeter.PropertyChanged -= ActiveMeter_PropertyChanged; }

            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        private void RefreshActiveMeter()
        {
            // Any other AddressableType leaves ActiveMeter unchanged.
            switch (Addressable)
            {
                case AddressableType.MeterPoint:
                    // The meter comes from the registry lookup for the selected point and may be
                    // null, which disables every action.
                    ActiveMeter = MeterPointRegistry.FindMeterForMeterPoint(SelectedMeterPoint);
                    break;
                case AddressableType.Meter:
                    ActiveMeter = SelectedMeter;
                    break;
            }
        }

        #region IHandle<AddressableChangedEvent> Members

        void IHandle<AddressableChangedEvent>.Handle(AddressableChangedEvent message)
        {
            // Switching tabs re-resolves the active meter from whichever selection was last stored
            // for that tab.
            Addressable = message.Addressable;
            RefreshActiveMeter();
        }
        #endregion

        #region IHandle<ItemActivationEvent<MeterPoint>> Members

        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
        {
            // Stores the selection even while the other tab is active, so a later tab switch
            // restores it.
            SelectedMeterPoint = message.EventArgs.Item;
            RefreshActiveMeter();
        }
        #endregion

        #region IHandle<ItemActivationEvent<Meter>> Members

        void IHandle<ItemActivationEvent<Meter>>.Handle(ItemActivationEvent<Meter> message)
        {
            SelectedMeter = message.EventArgs.Item;
            RefreshActiveMeter();
        }
        #endregion

        private void ValidateUserInterface()
        {
            NotifyOfPropertyChange(() => CanConnect);
            NotifyOfPropertyChange(() => CanReverseConnect);
            NotifyOfPropertyChange(() => CanDisconnect);
        }

        #endregion
    }
}
