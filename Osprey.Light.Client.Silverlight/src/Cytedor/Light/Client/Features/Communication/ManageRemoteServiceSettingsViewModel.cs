/*
 * Edits a meter's remote service settings: storer, Modbus, DNP3 over TCIP or serial, PTP in one of
 * three modes, FTP export and IEC61850. On initialize it fetches the instrument settings and keeps
 * the returned object as OriginalServiceSettings. It copies those values into the bound
 * properties, or shows an alert and closes if the instrument does not support settings. Each
 * setter raises CanSave, which compares every edited value with the original and enables Save only
 * when something differs. Dnp3Mode and PTPMode turn the radio flags back into the service enums.
 */
using System;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Common.Framework;
using System.Collections.ObjectModel;
using Osprey.Common.DataContracts.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Communication
{
	public class ManageRemoteServiceSettingsViewModel : Screen
	{
		/// <summary>
		/// Its Id is sent to the settings service, and its SerialNumber feeds the title, the error
		/// text and IsPTPSupported.
		/// </summary>
		private Meter _meter;
		private IBusyWatcher _busyWatcher;
		private string _busyMessage;

		private bool _isModbusEnabled;
		private bool _isDNP3Enabled;
		private bool _isPTPEnabled;
		private bool _isFTPExportEnabled;
		private bool _isIEC61850Enabled;
		/// <summary>
		/// True only when the instrument reports SupportSettings; while false, CanSave is always
		/// false.
		/// </summary>
		private bool _canEditSettings;

		private bool _isTCIPForDNP3;
		private bool _isSerialForDNP3;
		private bool _is1588ForPTP;
		private bool _isIPv4ForPTP;
		private bool _isIPv6ForPTP;

		/// <summary>
		/// Starts true, so the storer checkbox shows checked before the settings arrive.
		/// </summary>
		private bool _isStorerEnabled = true;

		private int _dnp3SerialBaud;
		private int _dnp3SerialBits;
		private string _dnp3SerialParity;
		private int _dnp3SerialStopBits;
		/// <summary>
		/// These are fixed choice lists for the DNP3 serial fields: 14 baud rates, 7 or 8 data
		/// bits, three parity names, and 1 or 2 stop bits. Values loaded from the instrument are
		/// assigned without being checked against them.
		/// </summary>
		private ObservableCollection<int> _validBaudRates = new ObservableCollection<int>
		                                                    	{
		                                                    		110, 300, 600, 1200, 2400,
		                                                    		4800, 9600, 14400, 19200, 28800,
		                                                    		38400, 56000, 57600, 115200
		                                                    	};

		private ObservableCollection<int> _validBits = new ObservableCollection<int>
		                                               	{
		                                               		7, 8
		                                               	};

		private ObservableCollection<string> _validParity = new ObservableCollection<string>
		                                                    	{
		                                                    		"None", "Even", "Odd"
		                                                    	};

		private ObservableCollection<int> _validStopBits = new ObservableCollection<int>
		                                                   	{
		                                                   		1, 2
		                                                   	};

		public ManageRemoteServiceSettingsViewModel(Meter meter)
		{
			_meter = meter;
			BusyWatcher = IoC.Get<IBusyWatcher>();

			DisplayName = string.Format(ApplicationStrings.ManageRemoteServiceSettings_Title, meter.SerialNumber);
		}

		public bool IsSuccess
		{
			get;
			set;
		}

		public IBusyWatcher BusyWatcher
		{
			get
			{
				return _busyWatcher;
			}
			set
			{
				_busyWatcher = value;
			}
		}

		public string BusyMessage
		{
			get
			{
				return _busyMessage;
			}
			set
			{
				if (_busyMessage != value)
				{
					_busyMessage = value;
					NotifyOfPropertyChange(() => BusyMessage);
				}
			}
		}

		/// <summary>
		/// Save is disabled when every field matches the original. For a mode radio, only a
		/// selected flag is checked. For example, if the original DNP3Mode is Serial and the user
		/// picks TCIP, then IsTCIPForDNP3 is true and the original is not TCIP, so the big
		/// condition fails and CanSave returns true.
		/// </summary>
		public bool CanSave
		{
			get
			{
				if (CanEditSettings)
				{
					if (IsStorerEnabled == OriginalServiceSettings.IsStorerEnabled &&
					  IsModbusEnabled == OriginalServiceSettings.IsModbusEnabled &&
					  IsDNP3Enabled == OriginalServiceSettings.IsDNP3Enabled &&
					  (!IsTCIPForDNP3 || OriginalServiceSettings.DNP3Mode == DNP3ServiceMode.TCIP) &&
					  (!IsSerialForDNP3 || OriginalServiceSettings.DNP3Mode == DNP3ServiceMode.Serial) &&
					  IsFTPExportEnabled == OriginalServiceSettings.IsFTPExportEnabled &&
					  IsIEC61850Enabled == OriginalServiceSettings.IsIEC61850Enabled &&
					  DNP3SerialBaud == OriginalServiceSettings.DNP3SerialBaud &&
					  DNP3SerialBits == OriginalServiceSettings.DNP3SerialBits &&
					  DNP3SerialParity == OriginalServiceSettings.DNP3SerialParity &&
					  DNP3SerialStopBits == OriginalServiceSettings.DNP3SerialStopBits &&
					  IsPTPEnabled == OriginalServiceSettings.IsPTPEnabled &&
					  (!Is1588ForPTP || OriginalServiceSettings.PTPMode == PTPServiceMode.OneS8S8) &&
					  (!IsIPv4ForPTP || OriginalServiceSettings.PTPMode == PTPServiceMode.IPv4) &&
					  (!IsIPv6ForPTP || OriginalServiceSettings.PTPMode == PTPServiceMode.IPv6))
					{
						return false;
					}

					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// The settings object from the service that the edited values are compared against. It
		/// must be set before CanSave or the IsStorerEnabled setter read it.
		/// </summary>
		public InstrumentSettings OriginalServiceSettings
		{
			get;
			set;
		}

		public bool IsStorerEnabled
		{
			get
			{
				return _isStorerEnabled;
			}
			set
			{
				// Turning off a storer that was originally on waits for a confirmation. Accepting
				// stores false; declining stores true. Both paths notify, so the bound checkbox
				// ends on the chosen value.
				if (!value && OriginalServiceSettings.IsStorerEnabled)
				{
					//warn
					TelerikWindowManager.Confirm(ApplicationStrings.Confirm,
															 ApplicationStrings.ManageRemoteServiceSettings_Storer_CheckBox_Confirm,
					() =>
					{
						_isStorerEnabled = false;
						NotifyOfPropertyChange(() => IsStorerEnabled);
						NotifyOfPropertyChange(() => CanSave);
					}, () =>
					{
						_isStorerEnabled = true;
						NotifyOfPropertyChange(() => IsStorerEnabled);
						NotifyOfPropertyChange(() => CanSave);
					});
				}
				else
				{
					_isStorerEnabled = value;
					NotifyOfPropertyChange(() => IsStorerEnabled);
					NotifyOfPropertyChange(() => CanSave);
				}
			}
		}

		/// <summary>
		/// Unlike the registration screen, these setters notify even when the value is unchanged.
		/// </summary>
		public bool IsModbusEnabled
		{
			get
			{
				return _isModbusEnabled;
			}
			set
			{
				_isModbusEnabled = value;
				NotifyOfPropertyChange(() => IsModbusEnabled);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool IsDNP3Enabled
		{
			get
			{
				return _isDNP3Enabled;
			}
			set
			{
				_isDNP3Enabled = value;
				NotifyOfPropertyChange(() => IsDNP3Enabled);
				// DNP3SerialSelected depends on both this flag and IsSerialForDNP3, so both
				// setters raise it.
				NotifyOfPropertyChange(() => IsSerialForDNP3);
				NotifyOfPropertyChange(() => CanSave);
				NotifyOfPropertyChange(() => DNP3SerialSelected);
			}
		}

		public bool IsPTPEnabled
		{
			get
			{
				return _isPTPEnabled;
			}
			set
			{
				_isPTPEnabled = value;
				NotifyOfPropertyChange(() => IsPTPEnabled);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool IsPTPSupported
		{
			get
			{
				// Depends only on the serial number prefix, not on anything in the loaded
				// settings.
				return _meter.SerialNumber.StartsWith("Mon");
			}
		}

		public bool IsFTPExportEnabled
		{
			get
			{
				return _isFTPExportEnabled;
			}
			set
			{
				_isFTPExportEnabled = value;
				NotifyOfPropertyChange(() => IsFTPExportEnabled);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool IsIEC61850Enabled
		{
			get
			{
				return _isIEC61850Enabled;
			}
			set
			{
				_isIEC61850Enabled = value;
				NotifyOfPropertyChange(() => IsIEC61850Enabled);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public ObservableCollection<int> ValidBaudRates
		{
			get
			{
				return _validBaudRates;
			}
		}

		public ObservableCollection<int> ValidBits
		{
			get
			{
				return _validBits;
			}
		}

		public ObservableCollection<string> ValidParity
		{
			get
			{
				return _validParity;
			}
		}

		public ObservableCollection<int> ValidStopBits
		{
			get
			{
				return _validStopBits;
			}
		}

		public int DNP3SerialBaud
		{
			get
			{
				return _dnp3SerialBaud;
			}
			set
			{
				_dnp3SerialBaud = value;
				NotifyOfPropertyChange(() => DNP3SerialBaud);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public int DNP3SerialBits
		{
			get
			{
				return _dnp3SerialBits;
			}
			set
			{
				_dnp3SerialBits = value;
				NotifyOfPropertyChange(() => DNP3SerialBits);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public string DNP3SerialParity
		{
			get
			{
				return _dnp3SerialParity;
			}
			set
			{
				_dnp3SerialParity = value;
				NotifyOfPropertyChange(() => DNP3SerialParity);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public int DNP3SerialStopBits
		{
			get
			{
				return _dnp3SerialStopBits;
			}
			set
			{
				_dnp3SerialStopBits = value;
				NotifyOfPropertyChange(() => DNP3SerialStopBits);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool CanEditSettings
		{
			get
			{
				return _canEditSettings;
			}
			set
			{
				_canEditSettings = value;
				NotifyOfPropertyChange(() => CanEditSettings);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool IsTCIPForDNP3
		{
			get
			{
				return _isTCIPForDNP3;
			}
			set
			{
				_isTCIPForDNP3 = value;
				NotifyOfPropertyChange(() => IsTCIPForDNP3);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool IsSerialForDNP3
		{
			get
			{
				return _isSerialForDNP3;
			}
			set
			{
				_isSerialForDNP3 = value;
				NotifyOfPropertyChange(() => IsSerialForDNP3);
				NotifyOfPropertyChange(() => CanSave);
				NotifyOfPropertyChange(() => DNP3SerialSelected);
			}
		}

		public bool DNP3SerialSelected
		{
			get
			{
				// The serial parameters apply only while DNP3 is enabled and the Serial transport
				// is picked.
				return IsSerialForDNP3 && IsDNP3Enabled;
			}
		}

		public DNP3ServiceMode Dnp3Mode
		{
			get
			{
				// Gives Serial whenever TCIP is not selected, including when neither DNP3 radio is
				// set.
				return IsTCIPForDNP3 ? DNP3ServiceMode.TCIP : DNP3ServiceMode.Serial;
			}
		}

		public bool Is1588ForPTP
		{
			get
			{
				return _is1588ForPTP;
			}
			set
			{
				_is1588ForPTP = value;
				NotifyOfPropertyChange(() => Is1588ForPTP);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool IsIPv4ForPTP
		{
			get
			{
				return _isIPv4ForPTP;
			}
			set
			{
				_isIPv4ForPTP = value;
				NotifyOfPropertyChange(() => IsIPv4ForPTP);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public bool IsIPv6ForPTP
		{
			get
			{
				return _isIPv6ForPTP;
			}
			set
			{
				_isIPv6ForPTP = value;
				NotifyOfPropertyChange(() => IsIPv6ForPTP);
				NotifyOfPropertyChange(() => CanSave);
			}
		}

		public PTPServiceMode PTPMode
		{
			get
			{
				// IPv4 is checked before IPv6. With neither flag set the result is OneS8S8, even
				// if Is1588ForPTP is false.
				if (IsIPv4ForPTP)
				{
					return PTPServiceMode.IPv4;
				}
				if (IsIPv6ForPTP)
				{
					return PTPServiceMode.IPv6;
				}

				return PTPServiceMode.OneS8S8;
			}
		}

		/// <summary>
		/// Only records success and closes the screen; the edited properties stay readable on this
		/// instance.
		/// </summary>
		public void Save()
		{
			IsSuccess = true;

			TryClose();
		}

		public void Cancel()
		{
			TryClose();
		}

		/// <summary>
		/// Shows the read message, adds one busy watch and fetches the instrument settings
		/// asynchronously.
		/// </summary>
		protected override void OnInitialize()
		{
			BusyMessage = ApplicationStrings.ManageRemoteServiceSettings_Read_BusyMessage;
			BusyWatcher.AddWatch();

			new WebServiceResult<MeterServiceClient,
													 GetInstrumentSettingsCompletedEventArgs>(
												 s => s.GetInstrumentSettingsAsync(_meter.Id)).BeginExecute(
													  e =>
													  {
														  // Removed before the result check, so the busy state
														  // clears on failure too.
														  BusyWatcher.RemoveWatch();
														  if (ErrorHelper.EnsureExecuteOK(e))
														  {
															  // Stored first: setting CanEditSettings raises
															  // CanSave, and IsStorerEnabled's setter reads the
															  // original too.
															  OriginalServiceSettings = e.Result;

															  CanEditSettings = e.Result.SupportSettings;

															  if (CanEditSettings)
															  {
																  // A false value here never prompts, because the
																  // original it is compared with holds the same false.
																  IsStorerEnabled = e.Result.IsStorerEnabled;
																  IsModbusEnabled = e.Result.IsModbusEnabled;
																  IsDNP3Enabled = e.Result.IsDNP3Enabled;

																  // Each mode enum is split into exclusive radio
																  // flags. A mode value that matches none of them
																  // leaves all of its flags false.
																  IsTCIPForDNP3 = e.Result.DNP3Mode == DNP3ServiceMode.TCIP;
																  IsSerialForDNP3 = e.Result.DNP3Mode == DNP3ServiceMode.Serial;
																  IsFTPExportEnabled = e.Result.IsFTPExportEnabled;
																  IsIEC61850Enabled = e.Result.IsIEC61850Enabled;

																  DNP3SerialBaud = e.Result.DNP3SerialBaud;
																  DNP3SerialBits = e.Result.DNP3SerialBits;
																  DNP3SerialParity = e.Result.DNP3SerialParity;
																  DNP3SerialStopBits = e.Result.DNP3SerialStopBits;

																  IsPTPEnabled = e.Result.IsPTPEnabled;

																  Is1588ForPTP = e.Result.PTPMode == PTPServiceMode.OneS8S8;
																  IsIPv4ForPTP = e.Result.PTPMode == PTPServiceMode.IPv4;
																  IsIPv6ForPTP = e.Result.PTPMode == PTPServiceMode.IPv6;
															  }
															  else
															  {
																  // An instrument without settings support gets an
																  // error alert, and the screen is closed through
																  // Cancel.
																  TelerikWindowManager.Alert(ApplicationStrings.Error,
																														 string.Format(ApplicationStrings.ManageRemoteServiceSettings_Read_ErrorMessage, _meter.SerialNumber), ApplicationStrings.OkButton);
																  Cancel();
															  }
														  }
													  });
		}
	}
}
