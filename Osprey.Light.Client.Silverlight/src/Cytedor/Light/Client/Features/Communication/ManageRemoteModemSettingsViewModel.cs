/*
 * View model for a dialog that edits a meter's modem settings: enable and disable flags, an APN
 * and a watchdog address. It loads nothing in the code shown. The dialog starts with EnableModem
 * true and every other value at its default. Each property setter raises a change notification
 * only when the value actually changes, and it also raises one for CanSave so that Caliburn.Micro
 * can re-check whether Save is enabled. Save sets IsSuccess and closes the screen, leaving the
 * values on the object for the caller to read; Cancel just closes it.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteModemSettingsViewModel : Screen
    {
        #region Local Variables
        private Meter _meter;
        /// <summary>
        /// Defaults to true, so a new dialog needs an APN before CanSave allows saving.
        /// </summary>
        private bool _enableModem = true;
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private bool _disableModem;
        private bool _disableWiFi;
        private string _apn;
        private string _passPhrase;
        private string _watchdogAddress;
        
        #endregion

        #region Constructors
        /// <summary>
        /// The meter is only read here, for its serial number in the title, so it must not be null.
        /// </summary>
        public ManageRemoteModemSettingsViewModel(Meter meter)
        {
            _meter = meter;
            BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteModemSettings_Title, _meter.SerialNumber);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the EnableModem property.
        /// </summary>
        public bool EnableModem
        {
            get
            {
                return _enableModem;
            }
            set
            {
                if (_enableModem != value)
                {
                    _enableModem = value;
                    NotifyOfPropertyChange(() => EnableModem);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DisableModem property.
        /// </summary>
        public bool DisableModem
        {
            get
            {
                return _disableModem;
            }
            // Toggling this notifies CanSave, but CanSave does not read DisableModem, so the
            // result does not depend on it.
            set
            {
                if (_disableModem != value)
                {
                    _disableModem = value;
                    NotifyOfPropertyChange(() => DisableModem);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Gets or sets the APN property.
        /// </summary>
        public string APN
        {
            get
            {
                return _apn;
            }
            set
            {
                // Any change, including to an empty string, re-evaluates CanSave, since the APN is
                // the only value that can block saving.
                if (_apn != value)
                {
                    _apn = value;
                    NotifyOfPropertyChange(() => APN);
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
            // Not checked by CanSave; any string, including null, is accepted.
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
                // An APN is required only while the modem is enabled. For example, with
                // EnableModem true and APN null or "" this returns false, and with EnableModem
                // false it returns true whatever the APN is. An APN made only of spaces has a
                // non-zero Length and passes.
                if (EnableModem)
                {
                    if (APN == null || APN.Length == 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Indicates true if the advanced Modem changes were successful, otherwise false.
        /// </summary>
        public bool IsSuccess { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Called when save button is clicked.
        /// </summary>
        public void Save()
        {
            // Only marks success and closes; nothing is sent to the meter from this class.
            IsSuccess = true;
            TryClose();
        }

        /// <summary>
        /// Called when cancel button is clicked.
        /// </summary>
        public void Cancel()
        {
            // IsSuccess stays false, so the caller can tell a cancel from a save.
            TryClose();
        }
        #endregion
    }
}
