/*
 * Backs a dialog for viewing and changing the services on a remote meter: storer, Modbus, DNP3
 * over TCP/IP or serial with its serial line settings, FTP export, IEC 61850 and HMI. On first
 * activation it fetches the meter's InstrumentSettings, keeps them as OriginalServiceSettings and
 * copies them into the editable properties. If the meter does not support settings, it alerts and
 * closes instead. Every editable setter re-notifies CanSave, which is true only while editing is
 * allowed and some value differs from the original. Turning off a storer that was on asks for
 * confirmation, and enabling an HMI that was off at load shows an alert. Save only records
 * IsSuccess and closes, leaving the edited values on the properties.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using System.Collections.ObjectModel;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteServiceSettingsViewModel : Screen
    {
        /// <summary>
        /// Supplies the Id for the settings request and the serial number for the title, the error
        /// message and IsPTPSupported.
        /// </summary>
        private Meter _meter;
        /// <summary>
        /// Set to true only by Save, just before it closes the screen.
        /// </summary>
        public bool IsSuccess { get; set; }

        #region Properties
        private IBusyWatcher _busyWatcher;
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

        private string _busyMessage;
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
        /// Defaults to true until OnInitialize copies the loaded value.
        /// </summary>
        private bool _isStorerEnabled = true;
        public bool IsStorerEnabled
        {
            get
            {
                return _isStorerEnabled;
            }
            set
            {
                // Switching off a storer that was originally on does not take effect at once. The
                // field changes only in a confirm callback: accepting sets false and refusing
                // restores true, with notifications both times so bindings see the result. This
                // branch reads OriginalServiceSettings, so the settings must be loaded first, and
                // OnInitialize assigns them before setting this property.
                if (!value && OriginalServiceSettings.IsStorerEnabled)
                {
                    TelerikWindowManager.Confirm(ApplicationStrings.Confirm, ApplicationStrings.ManageRemoteServiceSettings_Storer_CheckBox_Confirm, () =>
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
                    // Any other change applies at once, including turning the storer on, or off
                    // when it was originally off.
                    _isStorerEnabled = value;
                    NotifyOfPropertyChange(() => IsStorerEnabled);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }
        /// <summary>
        /// Unlike the setters above, this one and the later ones have no equality check, so every
        /// assignment raises its notifications.
        /// </summary>
        private bool _isModbusEnabled;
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

        private bool _isDNP3Enabled;
        public bool IsDNP3Enabled
        {
            get
            {
                return _isDNP3Enabled;
            }
            set
            {
                // Also notifies IsSerialForDNP3 and DNP3SerialSelected, since DNP3SerialSelected
                // combines this flag with the transport choice.
                _isDNP3Enabled = value;
                NotifyOfPropertyChange(() => IsDNP3Enabled);
                NotifyOfPropertyChange(() => IsSerialForDNP3);
                NotifyOfPropertyChange(() => CanSave);
                NotifyOfPropertyChange(() => DNP3SerialSelected);
            }
        }

        /// <summary>
        /// The capabilities passed to the constructor; read here only through IsPTPSupported.
        /// </summary>
        private InstrumentAbilities _insAbilities;

        /// <summary>
        /// Never returns null: with no stored value it builds a fresh all-enabled
        /// InstrumentAbilities on each read, without storing it.
        /// </summary>
        public InstrumentAbilities InsAbilities
        {
            get
            {
                if (_insAbilities != null)
                {
                    return _insAbilities;
                }
                else
                {
                    InstrumentAbilities tmp = new InstrumentAbilities();
                    tmp.EnableAll();

                    return tmp;
                }
            }
            set
            {
                _insAbilities = value;
                NotifyOfPropertyChange(() => InsAbilities);
            }
        }

        /// <summary>
        /// Derived from the meter serial number and InsAbilities, and re-notified by the
        /// constructor after the abilities are assigned.
        /// </summary>
        public bool IsPTPSupported
        {
            get
            {
                return MeterHelper.HasPtp(_meter.SerialNumber, InsAbilities);
            }
        }

        private bool _isFTPExportEnabled;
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
        private bool _isIEC61850Enabled;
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

        /// <summary>
        /// Fixed choice lists for the DNP3 serial line settings; values loaded from the meter are
        /// not checked against them.
        /// </summary>
        private ObservableCollection<int> _validBaudRates = new ObservableCollection<int>()
        { 110, 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 28800, 38400, 56000, 57600, 115200};
        public ObservableCollection<int> ValidBaudRates
        {
            get { return _validBaudRates; }
        }

        private ObservableCollection<int> _validBits = new ObservableCollection<int>() { 7, 8 };
        public ObservableCollection<int> ValidBits
        {
            get { return _validBits; }
        }

        private ObservableCollection<string> _validParity = new ObservableCollection<string>() { "None", "Even", "Odd" };
        public ObservableCollection<string> ValidParity
        {
            get { return _validParity; }
        }

        private ObservableCollection<int> _validStopBits = new ObservableCollection<int>() { 1, 2 };
        public ObservableCollection<int> ValidStopBits
        {
            get { return _validStopBits; }
        }

        /// <summary>
        /// CanSave compares the four serial settings with the original whether or not DNP3 or
        /// serial transport is active.
        /// </summary>
        private int _dnp3SerialBaud;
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

        private int _dnp3SerialBits;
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

        private string _dnp3SerialParity;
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

        private int _dnp3SerialStopBits;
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

        /// <summary>
        /// Mirrors the loaded SupportSettings flag; while it is false, CanSave returns false
        /// without reading OriginalServiceSettings.
        /// </summary>
        private bool _canEditSettings;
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

        /// <summary>
        /// The transport choice is held as two separate flags. The loader sets each from an
        /// equality test against the loaded DNP3Mode, but no setter keeps them exclusive
        /// afterwards.
        /// </summary>
        private bool _isTCIPForDNP3;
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

        private bool _isSerialForDNP3;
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

        /// <summary>
        /// True only when DNP3 is on and serial transport is chosen; for example, DNP3 enabled over
        /// TCP/IP gives false.
        /// </summary>
        public bool DNP3SerialSelected
        {
            get
            {
                return IsSerialForDNP3 && IsDNP3Enabled;
            }
        }

        /// <summary>
        /// Any state other than IsTCIPForDNP3 true yields Serial, including both transport flags
        /// false.
        /// </summary>
        public DNP3ServiceMode Dnp3Mode
        {
            get
            {
                return IsTCIPForDNP3?DNP3ServiceMode.TCPIP:DNP3ServiceMode.Serial;
            }
        }

        private bool isHMIEnabled;

        /// <summary>
        /// True only when editing is allowed and some edited value differs from
        /// OriginalServiceSettings. The DNP3 mode counts as changed only when a transport flag is
        /// set and the original mode differs. Example: original TCPIP with IsSerialForDNP3 true
        /// gives true, while both flags false shows no difference. Parity strings compare by value.
        /// </summary>
        public bool CanSave
        {

            get
            {
                if (CanEditSettings)
                {
                    if (IsStorerEnabled != OriginalServiceSettings.IsStorerEnabled ||
                        IsModbusEnabled != OriginalServiceSettings.IsModbusEnabled ||
                        IsDNP3Enabled != OriginalServiceSettings.IsDNP3Enabled ||
                        (IsTCIPForDNP3 && OriginalServiceSettings.DNP3Mode != DNP3ServiceMode.TCPIP) ||
                        (IsSerialForDNP3 && OriginalServiceSettings.DNP3Mode != DNP3ServiceMode.Serial) ||
                        IsFTPExportEnabled != OriginalServiceSettings.IsFTPExportEnabled ||
                        IsIEC61850Enabled != OriginalServiceSettings.IsIEC61850Enabled ||
                        DNP3SerialBaud != OriginalServiceSettings.DNP3SerialBaud ||
                        DNP3SerialBits != OriginalServiceSettings.DNP3SerialBits ||
                        DNP3SerialParity != OriginalServiceSettings.DNP3SerialParity ||
                        DNP3SerialStopBits != OriginalServiceSettings.DNP3SerialStopBits ||
                        IsHMIEnabled != OriginalServiceSettings.IsHMIEnabled
                        )
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The settings as loaded, and the baseline for CanSave and for the storer confirmation;
        /// null until a request succeeds.
        /// </summary>
        public InstrumentSettings OriginalServiceSettings { get; set; }

        /// <summary>
        /// Constant true; re-notified by the IsHMIEnabled setter.
        /// </summary>
        public bool IsHMISupported
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Gets if the connected meter supports HMI selection, allowing to set the HMI to star or not .
        /// In this case it is always true
        /// </summary>
        public bool FirmwareSupportSetHMIEnabled
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Holds the HMI state as loaded, so ConfirmEnableHMI alerts only when HMI goes from off at
        /// load to on.
        /// </summary>
        bool initIsHMIEnabled = false;
        /// <summary>
        /// Every assignment, including the one in OnInitialize, notifies and then runs
        /// ConfirmEnableHMI.
        /// </summary>
        public bool IsHMIEnabled
        {
            get
            {
                return isHMIEnabled;
            }
            set
            {
                isHMIEnabled = value;
                NotifyOfPropertyChange(() => IsHMIEnabled);
                NotifyOfPropertyChange(() => CanSave);
                NotifyOfPropertyChange(() => IsHMISupported);
                ConfirmEnableHMI();
            }
        }

        /// <summary>
        /// Shows an informational alert, not a confirmation, when HMI is on now but was off at
        /// load. It runs after the value is stored, so nothing is reverted, and setting true
        /// repeatedly shows the alert each time.
        /// </summary>
        void ConfirmEnableHMI()
        {
            if (!initIsHMIEnabled && IsHMIEnabled)
            {
                TelerikWindowManager.Alert(ApplicationStrings.Done, ApplicationStrings.ManageInstrument_EnableHMI_Alert, ApplicationStrings.OkButton);
            }
        }
        #endregion Properties

        /// <summary>
        /// A null instrumentAbilities is replaced by an all-enabled set before it is stored, then
        /// IsPTPSupported is re-notified because it derives from it.
        /// </summary>
        public ManageRemoteServiceSettingsViewModel(Meter meter, InstrumentAbilities instrumentAbilities)
        {
            this._meter = meter;
            this.BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteServiceSettings_Title, meter.SerialNumber);
            if (instrumentAbilities == null)
            {
                instrumentAbilities = new InstrumentAbilities();
                instrumentAbilities.EnableAll();
            }
            this.InsAbilities = instrumentAbilities;
            NotifyOfPropertyChange(() => IsPTPSupported);
        }

        /// <summary>
        /// Sends nothing itself: it marks success and closes, leaving the edited values on the
        /// properties.
        /// </summary>
        public void Save()
        {
            IsSuccess = true;
            TryClose();
        }
        /// <summary>
        /// Closes without setting IsSuccess; also used when the meter cannot supply settings.
        /// </summary>
        public void Cancel()
        {
            TryClose();
        }

        /// <summary>
        /// Runs on first activation: fetches the settings, then either fills the editors or reports
        /// the meter as unsupported and closes.
        /// </summary>
        protected override void OnInitialize()
        {
            BusyMessage = ApplicationStrings.ManageRemoteServiceSettings_Read_BusyMessage;
            BusyWatcher.AddWatch();
            var getInstrumentSettingsOp = new WebServiceResult<InstrumentSettings>(s => s.GetInstrumentSettings(_meter.Id), (e) =>
            {
                // Removed first in the callback, so the busy indicator ends whatever the outcome.
                BusyWatcher.RemoveWatch();
                if (ErrorHelper.EnsureExecuteOK(e))
                {
                    // OriginalServiceSettings must be assigned before CanEditSettings and the
                    // editable flags, because their setters re-evaluate CanSave and the storer
                    // check, which read it. Copying the loaded values makes every comparison
                    // equal, so CanSave ends false and no storer confirmation appears.
                    OriginalServiceSettings = e.Result;
                    CanEditSettings = e.Result.SupportSettings;

                    if (CanEditSettings)
                    {
                        IsStorerEnabled = e.Result.IsStorerEnabled;
                        IsModbusEnabled = e.Result.IsModbusEnabled;
                        IsDNP3Enabled = e.Result.IsDNP3Enabled;
                        IsTCIPForDNP3 = e.Result.DNP3Mode == DNP3ServiceMode.TCPIP;
                        IsSerialForDNP3 = e.Result.DNP3Mode == DNP3ServiceMode.Serial;
                        IsFTPExportEnabled = e.Result.IsFTPExportEnabled;
                        IsIEC61850Enabled = e.Result.IsIEC61850Enabled;

                        DNP3SerialBaud = e.Result.DNP3SerialBaud;
                        DNP3SerialBits = e.Result.DNP3SerialBits;
                        DNP3SerialParity = e.Result.DNP3SerialParity;
                        DNP3SerialStopBits = e.Result.DNP3SerialStopBits;

                        // Set before IsHMIEnabled, so loading a meter whose HMI is already on does
                        // not show the alert.
                        initIsHMIEnabled = e.Result.IsHMIEnabled;
                        IsHMIEnabled = e.Result.IsHMIEnabled;
                    }
                    else
                    {
                        // A meter without settings support gets an error naming its serial number,
                        // then the dialog closes.
                        TelerikWindowManager.Alert(ApplicationStrings.Error, string.Format(ApplicationStrings.ManageRemoteServiceSettings_Read_ErrorMessage, _meter.SerialNumber), ApplicationStrings.OkButton);
                        Cancel();
                    }
                }
            });
            // Starts the request; all state changes happen in the callback above.
            getInstrumentSettingsOp.BeginExecute();

        }
    }

}
