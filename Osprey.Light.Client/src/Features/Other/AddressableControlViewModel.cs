/*
 * Runs connect, reverse-connect, disconnect, discover and connect-all commands for one meter, and
 * returns each command as a WebServiceResult. The meter comes from whichever selector is active.
 * Incoming events set the addressable kind and the selected meter point or meter, and each event
 * calls RefreshActiveMeter, which resolves the active meter and moves the PropertyChanged handler
 * onto it. Changes to that meter's Connected or TransportParameter values re-raise the Can* guard
 * properties, so button states follow the meter. The view model listens to the event aggregator
 * only between OnActivate and OnDeactivate.
 */
using System;
using System.Reactive.Disposables;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Common.Framework;
using Osprey.Light.Client.Framework;
using System.Linq;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.Other
{
	/// <summary>
	/// Exported under several contract names so each host screen can import its own NonShared
	/// instance of these controls.
	/// </summary>
	[Export("AddressBook.Controls,Download.Controls,ManageInstrument.Controls,UpdateFirmware.Controls,TimedRecording.Controls", typeof(AddressableControlViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class AddressableControlViewModel : Screen,
		IHandle<AddressableChangedEvent>,
		IHandle<ItemActivationEvent<MeterPoint>>,
		IHandle<ItemActivationEvent<Meter>>
	{
		#region Fields

		private bool _connectAllAutoOnly = true;
		private Meter _activeMeter;
		private bool _forceConnect;
		private bool _serviceCallBusy = false;
		private bool _isEnabled = true;
		private bool _canDiscover = true;

		#endregion

		#region Imports

		[ImportingConstructor]
		public AddressableControlViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry)
		{
			EventAggregator  = eventAggregator;
			MeterPointRegistry = meterPointRegistry;
		}

		#endregion
	
		#region Public Methods

		public IResult Connect()
		{
			// The serial number is captured before the call so the failure alert names the meter
			// that was targeted, even if ActiveMeter changes before the callback runs.
			string serialNumber = ActiveMeter.SerialNumber;
			// While this flag is set, CanConnect reads false, and it stays false until the
			// callback below clears it and re-raises the guard.
			_serviceCallBusy = true;
			NotifyOfPropertyChange(() => CanConnect);
			return new WebServiceResult(
				s => s.Connect(ActiveMeter, Osprey.Common.DataContracts.Constants.ServerGatewayTypes.None),
				e =>
					{
						_serviceCallBusy = false;
						NotifyOfPropertyChange(() => CanConnect);
						
						//First time the ElveTec software runs, it needs to install the PairIR driver.
						//So the Connect/SendAvailability will fail, because ElveTec is in "silent" mode
						//and will actually connect after the driver has been installed. 
						//There's no API, and the set of strings that can be returned for the error message, to determine this.
						//Lacking this condition being satisfied, the error message should be interpreted as a bad connection.
						if ((e.Error != null) && e.Error.Message.ToLower().Contains("unable to connect to instrument"))
						{
							TelerikWindowManager.Alert(
								Assets.Resources.ApplicationStrings.Error,
								String.Format(
									Assets.Resources.ApplicationStrings.AddressableControlView_ConnectFailure_Error_Message,
									serialNumber),
								Assets.Resources.ApplicationStrings.OkButton);
						}
						else
							e.EnsureExecuteOK();
					});
		}

		public IResult ReverseConnect()
		{
			// Unlike Connect, this sends the active meter's transport parameter together with the
			// current ForceConnect value, not the meter itself.
			return new WebServiceResult(s => s.SendAvailability(ActiveMeter.TransportParameter, ForceConnect, Osprey.Common.DataContracts.Constants.ServerGatewayTypes.None, 27031),
										e => e.EnsureExecuteOK());	
		}

		public IResult Disconnect()
		{
			return new WebServiceResult(
				s => s.Disconnect(ActiveMeter),
				e => e.EnsureExecuteOK());	
		}

		public IResult Discover()
		{
			// A delayed continuation re-enables Discover after 5000 ms instead of the service
			// callback doing it, so the button comes back after five seconds whether or not
			// discovery has finished.
			CanDiscover = false;
			System.Threading.Tasks.Task.Delay(5000).ContinueWith(_ => 
				{
				CanDiscover = true;
				});
			return new WebServiceResult(s => s.DiscoverMeters(Osprey.Common.DataContracts.Constants.ServerGatewayTypes.None),
										e => e.EnsureExecuteOK());
		}

		public IResult ConnectAll()
		{
			return new WebServiceResult(s => s.ConnectAll(ConnectAllAutoOnly),
										e => e.EnsureExecuteOK());
		}

		#endregion

		#region Overrides
		
		protected override void OnActivate()
		{
			base.OnActivate();
			EventAggregator.Subscribe(this);
		}

		protected override void OnDeactivate(bool close)
		{
			// Detaching here stops a meter that outlives this screen from re-raising guards on a
			// deactivated view model.
			if(PrevActiveMeter != null)
				PrevActiveMeter.PropertyChanged -= ActiveMeter_PropertyChanged;
			EventAggregator.Unsubscribe(this);
			base.OnDeactivate(close);
		}

		#endregion

		#region Private Methods

		private void RefreshActiveMeter()
		{
			// Any AddressableType other than these two leaves ActiveMeter as it was.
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

		#endregion

		#region Events Handling

		void IHandle<AddressableChangedEvent>.Handle(AddressableChangedEvent message)
		{
			// Addressable is assigned before the refresh so the switch reads the new kind.
			Addressable = message.Addressable;
			RefreshActiveMeter();
		}

		void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> message)
		{
			// The selection is stored even when the other kind is active, so a later switch of
			// kind resolves from the latest selection of each kind.
			SelectedMeterPoint = message.EventArgs.Item;
			RefreshActiveMeter();
		}

		void IHandle<ItemActivationEvent<Meter>>.Handle(ItemActivationEvent<Meter> message)
		{
			SelectedMeter = message.EventArgs.Item;		
			RefreshActiveMeter();
		}

		#endregion

		#region ActiveMeter Property Changed

		private void ActiveMeter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only Connected and TransportParameter feed the guard properties, so other property
			// changes on the meter are ignored.
			if (e.PropertyName == PropertyHelper.GetPropertyName(() => _activeMeter.Connected) ||
				e.PropertyName == PropertyHelper.GetPropertyName(() => _activeMeter.TransportParameter))
			{
				ValidateUserInterface();
				
			}
		}

		#endregion

		#region Properties

		public bool ConnectAllAutoOnly 
		{ 
			get => this._connectAllAutoOnly; 
			set 
			{
				this._connectAllAutoOnly = value;
				NotifyOfPropertyChange(() => ConnectAllAutoOnly);
			}
		}

		private AddressableType Addressable { get; set; }
		
		private Meter ActiveMeter 
		{
			get => this._activeMeter; 
			set
			{
				// Unhooking the previous meter first means reassigning the same meter leaves
				// exactly one handler attached, not two.
				if (PrevActiveMeter != null)
					PrevActiveMeter.PropertyChanged -= ActiveMeter_PropertyChanged;

				this._activeMeter = value;

				if (this._activeMeter != null)
					this._activeMeter.PropertyChanged += ActiveMeter_PropertyChanged;
				
				// PrevActiveMeter always mirrors _activeMeter after a set, which lets OnDeactivate
				// and the next set find the meter to unhook.
				PrevActiveMeter = this._activeMeter;
				ValidateUserInterface();
			}
		}

		private Meter PrevActiveMeter { get; set; }

		private MeterPoint SelectedMeterPoint { get; set; }

		private Meter SelectedMeter { get; set; }		

		private MeterPointRegistry MeterPointRegistry { get; set; }

		private IEventAggregator EventAggregator { get; set; }

		public bool ForceConnect
		{
			get { return _forceConnect; }
			set
			{
				_forceConnect = value;
				NotifyOfPropertyChange(() => ForceConnect);
			}
		}

		public bool CanConnect
		{
			get
			{
				// Example: a meter with Connected false and a non-empty TransportParameter gives
				// true while no Connect call is pending, and an empty transport parameter gives
				// false.
				return ActiveMeter != null
					   && _serviceCallBusy == false
					   && ActiveMeter.Connected == false
					   && String.IsNullOrEmpty(ActiveMeter.TransportParameter) == false;
			}
		}

		public bool CanReverseConnect
		{
			// CanConnect already requires a non-null meter, so the extra condition only excludes
			// legacy instruments.
			get { return CanConnect && (ActiveMeter == null || ActiveMeter.IsLegacyInstrument == false); }
		}

		public bool CanDisconnect
		{
			get { return ActiveMeter != null && ActiveMeter.Connected; }
		}

		public bool CanDiscover 
		{ 
			get => this._canDiscover; 
			set 
			{ 
				this._canDiscover = value; 
				this.NotifyOfPropertyChange(() => CanDiscover);
			}
		}

		public bool IsEnabled
		{
			get => this._isEnabled; 
			set 
			{ 
				this._isEnabled = value; 
				this.NotifyOfPropertyChange(() => IsEnabled); 
			}
		}

		/// <summary>
		/// Only the three guards that depend on ActiveMeter are re-raised here; CanDiscover keeps
		/// its own timed state.
		/// </summary>
		private void ValidateUserInterface()
		{
			NotifyOfPropertyChange(() => CanConnect);
			NotifyOfPropertyChange(() => CanReverseConnect);
			NotifyOfPropertyChange(() => CanDisconnect);
		}

		#endregion

	}
}
