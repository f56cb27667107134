/*
 * View model for a dialog that edits a meter's Wi-Fi settings: access point and infrastructure
 * mode flags, a disable flag, an SSID, a pass phrase and a watchdog address. It reads no settings
 * in the code shown; the dialog starts with access point mode on and everything else at defaults.
 * Each setter raises a notification only on an actual change and always notifies CanSave as well.
 * That lets Caliburn.Micro re-evaluate the Save guard, which checks the SSID for infrastructure
 * mode and the pass phrase for access point mode. Save marks IsSuccess and closes; Cancel only
 * closes.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteWiFiSettingsViewModel: Screen
    {
        #region Local Variables
        private Meter _meter;
        /// <summary>
        /// Defaults to true, so the pass phrase rule in CanSave applies from the start.
        /// </summary>
        private bool _enableWiFiAccessPoint = true;
        /// <summary>
        /// Defaults to false, so the SSID starts out not required.
        /// </summary>
        private bool _enableWiFiInfrastructure;
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private bool _disableWiFi;
        private string _ssid;
        private string _passPhrase;
        private string _watchdogAddress;
        #endregion

        #region Constructors
        /// <summary>
        /// The meter is used only for its serial number in the title and must not be null.
        /// </summary>
        public ManageRemoteWiFiSettingsViewModel(Meter meter)
        {
            _meter = meter;
            BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteWiFiSettings_Title, _meter.SerialNumber);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the EnableWiFiAccessPoint property.
        /// </summary>
        public bool EnableWiFiAccessPoint
        {
            get
            {
                return _enableWiFiAccessPoint;
            }
            set
            {
                if (_enableWiFiAccessPoint != value)
                {
                    _enableWiFiAccessPoint = value;
                    NotifyOfPropertyChange(() => EnableWiFiAccessPoint);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the EnableWiFiInfrastructure property.
        /// </summary>
        public bool EnableWiFiInfrastructure
        {
            get
            {
                return _enableWiFiInfrastructure;
            }
            set
            {
                if (_enableWiFiInfrastructure != value)
                {
                    _enableWiFiInfrastructure = value;
                    NotifyOfPropertyChange(() => EnableWiFiInfrastructure);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DisableWiFi property.
        /// </summary>
        public bool DisableWiFi
        {
            get
            {
                return _disableWiFi;
            }
            // Notifies CanSave, but CanSave does not read this flag.
            set
            {
                if (_disableWiFi != value)
                {
                    _disableWiFi = value;
                    NotifyOfPropertyChange(() => DisableWiFi);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the SSID property.
        /// </summary>
        public string SSID
        {
            get
            {
                return _ssid;
            }
            // Only counts toward CanSave while EnableWiFiInfrastructure is true.
            set
            {
                if (_ssid != value)
                {
                    _ssid = value;
                    NotifyOfPropertyChange(() => SSID);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PassPhrase property.
        /// </summary>
        public string PassPhrase
        {
            get
            {
                return _passPhrase;
            }
            // Only counts toward CanSave while EnableWiFiAccessPoint is true.
            set
            {
                if (_passPhrase != value)
                {
                    _passPhrase = value;
                    NotifyOfPropertyChange(() => PassPhrase);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the WatchdogAddress property.
        /// </summary>
        public string WatchdogAddress
        {
            get
            {
                return _watchdogAddress;
            }
            // Not checked by CanSave; any value is accepted.
            set
            {
                if (_watchdogAddress != value)
                {
                    _watchdogAddress = value;
                    NotifyOfPropertyChange(() => WatchdogAddress);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the BusyWatcher property.
        /// </summary>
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
        /// Indicates if the Save button can be clicked.
        /// </summary>
        public bool CanSave
        {
            get
            {
                // In infrastructure mode an SSID is required. A null or empty SSID blocks saving,
                // but one made only of spaces has a non-zero Length and passes.
                if (EnableWiFiInfrastructure)
                {
                    if (SSID == null || SSID.Length == 0)
                    {
                        return false;
                    }
                }

                // The two checks are independent, so with both modes enabled both must pass. With
                // both modes disabled, this always returns true.
                if(EnableWiFiAccessPoint)
                {
                    //This is not a required field, but it must be 8 characters or more if provided.
                    if (!string.IsNullOrWhiteSpace(PassPhrase) && PassPhrase.Trim().Length < 8)
                    {
                        // For example, "  abc1234  " trims to 7 characters and returns false,
                        // while "abcd1234" (8 characters) passes, and null, "" or all spaces skip
                        // the check and allow saving. With the starting values (access point on,
                        // no pass phrase, infrastructure off), Save is enabled immediately.
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Indicates true if the WiFi changes were successful, otherwise false.
        /// </summary>
        public bool IsSuccess { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Called when save button is clicked.
        /// </summary>
        public void Save()
        {
            // Only marks success and closes; the caller reads the properties afterwards.
            IsSuccess = true;
            TryClose();
        }

        /// <summary>
        /// Called when cancel button is clicked.
        /// </summary>
        public void Cancel()
        {
            // IsSuccess stays false.
            TryClose();
        }
        #endregion
    }
}
