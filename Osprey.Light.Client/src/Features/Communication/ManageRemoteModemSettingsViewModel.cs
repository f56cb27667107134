/*
 * Holds the editable modem settings for a meter dialog: whether the modem is enabled or disabled,
 * the APN and a watchdog address. Each setter raises its own change notification and CanSave,
 * which blocks saving only while the modem is enabled without an APN. No settings are read from
 * the meter here, so the fields start at their defaults. Save and Cancel just close the dialog,
 * and Save also sets IsSuccess.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Communication
{
    /// <summary>
    /// Defines the logic for Modem Settings functionality.
    /// </summary>
    public class ManageRemoteModemSettingsViewModel : Screen
    {
        private Meter _meter;
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        /// <summary>
        /// EnableModem starts true and DisableModem false. They are separate fields, and nothing in
        /// this class keeps them opposite, because neither setter changes the other.
        /// </summary>
        private bool _enableModem = true;
        private bool _disableModem;
        private string _apn;
        private string _watchdogAddress;

        /// <summary>
        /// Modem constructor.
        /// </summary>
        /// <param name="meter">Meter containing current record for the smartmodule.</param>
        public ManageRemoteModemSettingsViewModel(Meter meter)
        {
            // In this class the meter is only read for the serial number in the window title.
            _meter = meter;
            BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteModemSettings_Title,
                                        _meter.SerialNumber);
        }

        public bool EnableModem
        {
            get { return _enableModem; }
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

        public bool DisableModem
        {
            get { return _disableModem; }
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

        public string APN
        {
            get { return _apn; }
            set
            {
                if (_apn != value)
                {
                    _apn = value;
                    NotifyOfPropertyChange(() => APN);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public string WatchdogAddress
        {
            get { return _watchdogAddress; }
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

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set { _busyWatcher = value; }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        public bool CanSave
        {
            get
            {
                // Example: EnableModem true with a null or empty APN gives false; with a non-empty
                // APN it gives true; with EnableModem false, any APN gives true. DisableModem and
                // WatchdogAddress do not affect the result.
                if (EnableModem && (APN is null || APN.Length == 0))
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsSuccess { get; set; }

        public void Save()
        {
            // IsSuccess is set before closing so that it differs from the Cancel path, where it
            // stays false.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }
    }
}
