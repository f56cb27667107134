/*
 * View model for a dialog that applies one remote setting to a chosen set of connected meters. The
 * constructor copies the registry's connected meters into OnlineMeters, ticks the active meter,
 * and subscribes to every row so that ticking a row re-evaluates CanSave. Choosing a
 * SelectedFunction shows one editor section and hides the rest. Hiding a section resets its inputs
 * through their property setters, which raise CanSave again. Save and Cancel both close the view.
 * Only Save sets IsSuccess, and the chosen meters and values stay readable on the properties
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Templates;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Telerik.Windows.Controls;
using System.Collections.Generic;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteFleetSettingsViewModel : DataErrorInfo
    {
        #region private variables
        private string _busyMessage;
        private string _selectedFunction;
        private List<string> _functions = new List<string>();
        private BindableCollection<OnlineMetersModel> _onlineMeters;
        private string _radiusServer;
        private string _radiusPassword;
        private string _fleetPassword;
        private bool _isFleetPasswordVisible;
        private string _snmpServer;
        private bool _isSNMPServerSettingsVisible;
        private string _snmpPort;
        private bool _isSNMPEnabled;
        private int _inactivityPeriod;
        private bool _isInactivityPeriodVisible;
        /// <summary>
        /// Starts true, and hiding the authentication section sets it back to true, so a reopened
        /// section always starts enabled.
        /// </summary>
        private bool _isAuthenticationModelEnabled = true;
        private bool _isAuthenticationModelVisible;
        #endregion

        /// <summary>
        /// MeterPointRegistry must be resolved before OnlineMeters is assigned, because the
        /// OnlineMeters setter reads MeterPointRegistry.ActiveMeter.
        /// </summary>
        public ManageRemoteFleetSettingsViewModel()
        {
            DisplayName = ApplicationStrings.ManageRemoteFleetSettings_Title;
            BusyWatcher = IoC.Get<IBusyWatcher>();
            MeterPointRegistry = IoC.Get<MeterPointRegistry>();

            // The query keeps only meters whose Connected flag is set and projects each to its Id
            // and SerialNumber. It is deferred and is enumerated once, when the BindableCollection
            // is built.
            var meters =
                MeterPointRegistry.Meters.Where(m => m.Connected)
                                  .Select(
                                      s =>
                                      new OnlineMetersModel
                                          {
                                              Id = s.Id,
                                              SerialNumber = s.SerialNumber
                                          });

            OnlineMeters = new BindableCollection<OnlineMetersModel>(meters);

            // CanSave depends on whether any row IsSelected, so each row's change notification is
            // forwarded to re-raise CanSave.
            foreach (var onlineMetersModel in OnlineMeters)
            {
                onlineMetersModel.PropertyChanged += Meter_PropertyChanged;
            }

            // These resource strings are also the keys compared in SelectedFunction and CanSave,
            // so the list entries and the comparisons must use the same values. The order here is
            // the order shown to the user.
            Functions.Add(ApplicationStrings.ManageRemoteFleetSettings_AuthModel);
            Functions.Add(ApplicationStrings.ManageRemoteFleetSettings_SNMP);
            Functions.Add(ApplicationStrings.ManageRemoteFleetSettings_FleetPassword);
            Functions.Add(ApplicationStrings.ManageRemoteFleetSettings_InactivityPeriod);
        }

        #region public methods
        /// <summary>
        /// It stays false unless Save runs, so a dialog closed through Cancel reports false.
        /// </summary>
        public bool IsSuccess { get; set; }

        public IBusyWatcher BusyWatcher { get; set; }

        public MeterPointRegistry MeterPointRegistry { get; set; }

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

        public BindableCollection<OnlineMetersModel> OnlineMeters
        {
            get
            {
                return _onlineMeters;
            }
            set
            {
                // Every assignment also ticks the active meter when it is connected. Single throws
                // if no row, or more than one row, has the active meter's Id, for example when the
                // active meter is connected but missing from the list.
                _onlineMeters = value;
                NotifyOfPropertyChange(() => OnlineMeters);
                if (MeterPointRegistry.ActiveMeter.Connected)
                {
                    OnlineMeters.Single(m => m.Id == MeterPointRegistry.ActiveMeter.Id).IsSelected = true;
                }
            }
        }

        public List<string> Functions
        {
            get
            {
                return _functions;
            }
            set
            {
                _functions = value;
                NotifyOfPropertyChange(() => Functions);
            }
        }

        public string SelectedFunction
        {
            get
            {
                return _selectedFunction;
            }
            set
            {
                // Each known function shows at most one section, and the Radius branch hides all
                // four. An unrecognised value, including null, leaves the flags as they were.
                // Switching from SNMP to FleetPassword, for example, sets
                // IsSNMPServerSettingsVisible to false, and that setter clears SNMPServer and
                // SNMPPort.
                _selectedFunction = value;
                if (_selectedFunction == ApplicationStrings.ManageRemoteFleetSettings_AuthModel)
                {
                    IsAuthenticationModelVisible = true;
                    IsSNMPServerSettingsVisible = false;
                    IsFleetPasswordVisible = false;
                    IsInactivityPeriodVisible = false;
                }
                else if (_selectedFunction == ApplicationStrings.ManageRemoteFleetSettings_SNMP)
                {
                    IsAuthenticationModelVisible = false;
                    IsSNMPServerSettingsVisible = true;
                    IsFleetPasswordVisible = false;
                    IsInactivityPeriodVisible = false;
                }
                else if (_selectedFunction == ApplicationStrings.ManageRemoteFleetSettings_Radius)
                {
                    IsAuthenticationModelVisible = false;
                    IsSNMPServerSettingsVisible = false;
                    IsFleetPasswordVisible = false;
                    IsInactivityPeriodVisible = false;
                }
                else if (_selectedFunction == ApplicationStrings.ManageRemoteFleetSettings_FleetPassword)
                {
                    IsAuthenticationModelVisible = false;
                    IsSNMPServerSettingsVisible = false;
                    IsFleetPasswordVisible = true;
                    IsInactivityPeriodVisible = false;
                }
                else if (_selectedFunction == ApplicationStrings.ManageRemoteFleetSettings_InactivityPeriod)
                {
                    IsAuthenticationModelVisible = false;
                    IsSNMPServerSettingsVisible = false;
                    IsFleetPasswordVisible = false;
                    IsInactivityPeriodVisible = true;
                }
                // The required fields depend on the function, so CanSave is raised after every
                // change of function, even when no visibility flag changed.
                NotifyOfPropertyChange(() => SelectedFunction);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public string RadiusServer
        {
            get
            {
                return _radiusServer;
            }
            set
            {
                if (_radiusServer != value)
                {
                    _radiusServer = value;
                    NotifyOfPropertyChange(() => RadiusServer);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public string RadiusPassword
        {
            get
            {
                return _radiusPassword;
            }
            set
            {
                if (_radiusPassword != value)
                {
                    _radiusPassword = value;
                    NotifyOfPropertyChange(() => RadiusPassword);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public string FleetPassword
        {
            get
            {
                return _fleetPassword;
            }
            set
            {
                if (_fleetPassword != value)
                {
                    _fleetPassword = value;
                    NotifyOfPropertyChange(() => FleetPassword);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Handlers wired from the WPF view, where PasswordBox.Password cannot be bound. The sender must be a
        /// PasswordBox, or the cast throws.
        /// </summary>
        public void RadiusPassworBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            RadiusPassword = ((PasswordBox)sender).Password;
        }

        public void FleetPasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            FleetPassword = ((PasswordBox)sender).Password;
        }

        public bool IsFleetPasswordVisible
        {
            get
            {
                return _isFleetPasswordVisible;
            }
            set
            {
                if (_isFleetPasswordVisible != value)
                {
                    _isFleetPasswordVisible = value;
                    // The value is cleared through the property rather than the field, so
                    // FleetPassword and CanSave notifications fire and the bound input empties.
                    if (!_isFleetPasswordVisible)
                    {
                        FleetPassword = string.Empty;
                    }
                    NotifyOfPropertyChange(() => IsFleetPasswordVisible);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public bool IsSNMPEnabled
        {
            get
            {
                return _isSNMPEnabled;
            }
            set
            {
                if (_isSNMPEnabled != value)
                {
                    _isSNMPEnabled = value;
                    NotifyOfPropertyChange(() => IsSNMPEnabled);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public string SNMPServer
        {
            get
            {
                return _snmpServer;
            }
            set
            {
                if (_snmpServer != value)
                {
                    _snmpServer = value;
                    NotifyOfPropertyChange(() => SNMPServer);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public string SNMPPort
        {
            get
            {
                return _snmpPort;
            }
            set
            {
                if (_snmpPort != value)
                {
                    _snmpPort = value;
                    NotifyOfPropertyChange(() => SNMPPort);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public bool IsSNMPServerSettingsVisible
        {
            get
            {
                return _isSNMPServerSettingsVisible;
            }
            set
            {
                if (_isSNMPServerSettingsVisible != value)
                {
                    _isSNMPServerSettingsVisible = value;
                    // Both SNMP inputs are cleared on hide, so a server typed before switching
                    // functions is gone when SNMP is chosen again.
                    if (!_isSNMPServerSettingsVisible)
                    {
                        SNMPServer = string.Empty;
                        SNMPPort = string.Empty;
                    }
                    NotifyOfPropertyChange(() => IsSNMPServerSettingsVisible);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public int InactivityPeriod
        {
            get
            {
                return _inactivityPeriod;
            }
            set
            {
                if (_inactivityPeriod != value)
                {
                    _inactivityPeriod = value;
                    NotifyOfPropertyChange(() => InactivityPeriod);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public bool IsInactivityPeriodVisible
        {
            get { return _isInactivityPeriodVisible; }
            set
            {
                if (_isInactivityPeriodVisible != value)
                {
                    _isInactivityPeriodVisible = value;
                    if (!_isInactivityPeriodVisible)
                    {
                        // The reset value is 0. CanSave accepts the inactivity function whatever
                        // the value, so 0 does not block saving.
                        InactivityPeriod = 0;
                    }
                    NotifyOfPropertyChange(() => IsInactivityPeriodVisible);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public bool IsAuthenticationModelEnabled
        {
            get { return _isAuthenticationModelEnabled; }
            set
            {
                if (_isAuthenticationModelEnabled != value)
                {
                    _isAuthenticationModelEnabled = value;
                    NotifyOfPropertyChange(() => IsAuthenticationModelEnabled);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        public bool IsAuthenticationModelVisible
        {
            get { return _isAuthenticationModelVisible; }
            set
            {
                if (_isAuthenticationModelVisible != value)
                {
                    _isAuthenticationModelVisible = value;
                    if (!_isAuthenticationModelVisible)
                    {
                        // Restores the initial value, so hiding the section cannot leave
                        // authentication turned off.
                        IsAuthenticationModelEnabled = true;
                    }
                    NotifyOfPropertyChange(() => IsAuthenticationModelVisible);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// The result is derived from the selected function, the ticked meters and that function's
        /// inputs. With SNMP selected, one meter ticked, SNMPServer filled and SNMPPort empty, the
        /// result is false. Filling the port makes it true. AuthModel and InactivityPeriod need
        /// only a function and a ticked meter. Any other function value yields false.
        /// </summary>
        public bool CanSave
        {
            get
            {
                if (SelectedFunction == null)
                {
                    return false;
                }
                // OnlineMeters is assigned in the constructor, so it is not null here. An empty
                // list of connected meters makes this false for every function.
                if (!OnlineMeters.Any(m => m.IsSelected))
                {
                    return false;
                }

                if (SelectedFunction == ApplicationStrings.ManageRemoteFleetSettings_AuthModel)
                {
                    return true;
                }
                else if (SelectedFunction == ApplicationStrings.ManageRemoteFleetSettings_SNMP)
                {
                    return !string.IsNullOrEmpty(SNMPServer) && !string.IsNullOrEmpty(SNMPPort);
                }
                else if (SelectedFunction == ApplicationStrings.ManageRemoteFleetSettings_Radius)
                {
                    return !string.IsNullOrEmpty(RadiusServer) && !string.IsNullOrEmpty(RadiusPassword);
                }
                else if (SelectedFunction == ApplicationStrings.ManageRemoteFleetSettings_FleetPassword)
                {
                    return !string.IsNullOrEmpty(FleetPassword);
                }
                else if (SelectedFunction == ApplicationStrings.ManageRemoteFleetSettings_InactivityPeriod)
                {
                    return true;
                }
                return false;
            }
        }

        public void Save()
        {
            // Nothing is sent from here. Save only records success and closes, leaving the chosen
            // values on the properties.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }

        public void HandleSelectAll(CheckBox selectAll)
        {
            // A null IsChecked is the third state of the checkbox and leaves every row unchanged.
            // Otherwise every row copies the header's true or false.
            if (selectAll.IsChecked != null)
                foreach (OnlineMetersModel model in OnlineMeters)
                {
                    model.IsSelected = selectAll.IsChecked.Value;
                }
        }

        public void HandleCellClick()
        {
            // Clears the header checkbox as soon as any row is unticked. It is not set back to
            // true here when all rows become ticked again.
            if (OnlineMeters.FirstOrDefault(i => i.IsSelected == false) != null)
            {
                // The view must be hosted in a RadWindow whose Content is a
                // ManageRemoteFleetSettingsView, with the select-all CheckBox as the header of the
                // grid's first column. If not, the 'as' casts yield null and the following lines
                // throw.
                var parent = this.GetView() as RadWindow;
                var content = parent.Content as ManageRemoteFleetSettingsView;
                ((CheckBox)content.GrdMeters.Columns[0].Header).IsChecked = false;
            }
        }
        #endregion

        #region event handlers

        void Meter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards a change of any property on any row, not only IsSelected, as a CanSave
            // notification.
            NotifyOfPropertyChange(() => CanSave);
        }
        #endregion

    }
}
