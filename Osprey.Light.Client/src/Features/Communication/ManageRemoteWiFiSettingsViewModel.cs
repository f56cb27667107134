/*
 * View model for a dialog that collects WiFi settings for one meter: access point, infrastructure
 * or disabled mode, SSID, passphrase, watchdog address and default route. Each editable setter
 * raises change notices for itself and for CanSave, so whether saving is allowed is recomputed on
 * every edit. Save only sets IsSuccess and closes the screen, so the caller reads the entered
 * values after the dialog has closed. The meter is used only to put its serial number in the
 * title.
 */
using System;
using Osprey.Light.Client.Framework;
using Osprey.Common.DataContracts;
using System.Linq.Expressions;
using System.Windows;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteWiFiSettingsViewModel : Caliburn.Micro.Screen
    {
        #region Fields

        Meter _meter;
        IBusyWatcher _busyWatcher;
        string _busyMessage;

        /// <summary>
        /// Access point mode starts selected. The three mode flags are separate fields, and no
        /// setter clears the others.
        /// </summary>
        bool _enableWiFiAccessPoint = true;
        bool _enableWiFiInfrastructure;
        bool _disableWiFi;
        string _ssid;
        string _passPhrase;
        string _watchdogAddress;
        /// <summary>
        /// Nullable, and starts as false rather than null.
        /// </summary>
        bool? _defaultRoute = false;

        #endregion

        #region Construction

        public ManageRemoteWiFiSettingsViewModel(Meter meter)
        {
            _meter = meter;

            BusyWatcher = Caliburn.Micro.IoC.Get<IBusyWatcher>();

            // The meter must be non-null here, because its serial number fills the title.
            DisplayName = string.Format(ApplicationStrings.ManageRemoteWiFiSettings_Title, _meter.SerialNumber);
        }

        #endregion

        #region Properties

        public bool EnableWiFiAccessPoint
        {
            get
            {
                return _enableWiFiAccessPoint;
            }

            set
            {
                // The equality check means a write of the same value raises no notices.
                if (_enableWiFiAccessPoint != value)
                {
                    _enableWiFiAccessPoint = value;
                    NotifyOfPropertyChange(() => EnableWiFiAccessPoint);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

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
        public bool DisableWiFi
        {
            get
            {
                return _disableWiFi;
            }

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

        public string SSID
        {
            get
            {
                return _ssid;
            }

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
        public string PassPhrase
        {
            get
            {
                return _passPhrase;
            }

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

        public string WatchdogAddress
        {
            get
            {
                return _watchdogAddress;
            }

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

        public bool? DefaultRoute
        {
            get
            {
                return _defaultRoute;
            }

            set
            {
                if(_defaultRoute != value)
                {
                    _defaultRoute = value;
                    NotifyOfPropertyChange(() => DefaultRoute);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Resolved from the Caliburn.Micro container in the constructor, and exposed to the view
        /// together with BusyMessage.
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

        public bool CanSave
        {
            get
            {
                // Infrastructure mode needs an SSID. Only null or empty is rejected, so an SSID
                // made only of spaces passes.
                if (EnableWiFiInfrastructure && (SSID == null || SSID.Length == 0))
                {
                    return false;
                }

                // In access point mode the passphrase is optional, but a non-blank one needs at
                // least eight characters after trimming. " pass12 " (6) fails, while "abcd1234"
                // passes.
                if (EnableWiFiAccessPoint && !string.IsNullOrWhiteSpace(PassPhrase))
                {
                    if (PassPhrase.Trim().Length < 8)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool IsSuccess { get; set; }

        #endregion

        #region Methods

        public void Save()
        {
            // Set before closing so the caller can tell Save from Cancel, which leaves IsSuccess
            // at its default of false.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }

        #endregion
    }
}
