/*
 * Backs a dialog that lets the user choose how a meter is registered remotely: by account code,
 * stand-alone, or against an enterprise fleet server. When first activated it asks the web service
 * for the meter's current registration status and preselects the matching mode. If the meter is
 * already registered, it asks the user to confirm going on and closes the dialog if they refuse.
 * The mode flags and text fields re-notify CanSave whenever they change, so a binding to it stays
 * current. Save pulls the three passwords from the view's password controls, then closes with
 * IsSuccess set only when CanSave holds.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteRegistrationSettingsViewModel : Screen
    {
        /// <summary>
        /// The meter being configured; its Id keys the status request and its SerialNumber fills
        /// the title and the confirm message.
        /// </summary>
        private Meter _meter;

        #region Properties


        /// <summary>
        /// Resolved from the IoC container in the constructor; OnInitialize raises it before the
        /// status request and lowers it in the callback.
        /// </summary>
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

        /// <summary>
        /// Text shown while the status request is in flight, set in OnInitialize; like the other
        /// notifying setters it raises a change only when the value differs.
        /// </summary>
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
        /// The three mode flags are independent booleans; no setter clears one when another is set,
        /// so CanSave and IsEmptyPassword test them in a fixed order. Each change re-notifies
        /// CanSave.
        /// </summary>
        private bool _isAccount;
        public bool IsAccount
        {
            get
            {
                return _isAccount;
            }
            set
            {
                if (_isAccount != value)
                {
                    _isAccount = value;
                    NotifyOfPropertyChange(() => IsAccount);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        private bool _isStandAlone;
        public bool IsStandAlone
        {
            get
            {
                return _isStandAlone;
            }
            set
            {
                if (_isStandAlone != value)
                {
                    _isStandAlone = value;
                    NotifyOfPropertyChange(() => IsStandAlone);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        private bool _isEnterprise;
        public bool IsEnterprise
        {
            get
            {
                return _isEnterprise;
            }
            set
            {
                if (_isEnterprise != value)
                {
                    _isEnterprise = value;
                    NotifyOfPropertyChange(() => IsEnterprise);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Only Account mode reads this; a null or empty code keeps CanSave false in that mode.
        /// </summary>
        private string _accountCode;
        public string AccountCode
        {
            get
            {
                return _accountCode;
            }
            set
            {
                if (_accountCode != value)
                {
                    _accountCode = value;
                    NotifyOfPropertyChange(() => AccountCode);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        /// <summary>
        /// Filled by Save from the view's password control rather than kept in step while typing;
        /// CanSave does not test it.
        /// </summary>
        private string _accountPassword;
        public string AccountPassword
        {
            get
            {
                return _accountPassword;
            }
            set
            {
                if (_accountPassword != value)
                {
                    _accountPassword = value;
                    NotifyOfPropertyChange(() => AccountPassword);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        private string _standAlonePassword;
        public string StandAlonePassword
        {
            get
            {
                return _standAlonePassword;
            }
            set
            {
                if (_standAlonePassword != value)
                {
                    _standAlonePassword = value;

                    NotifyOfPropertyChange(() => StandAlonePassword);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        private string _fleetServer;
        public string FleetServer
        {
            get
            {
                return _fleetServer;
            }
            set
            {
                if (_fleetServer != value)
                {
                    _fleetServer = value;
                    NotifyOfPropertyChange(() => FleetServer);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        private string _ospreyProServer;
        public string OspreyProServer
        {
            get
            {
                return _ospreyProServer;
            }
            set
            {
                if (_ospreyProServer != value)
                {
                    _ospreyProServer = value;
                    NotifyOfPropertyChange(() => OspreyProServer);
                    NotifyOfPropertyChange(() => CanSave);
                }
            }
        }

        private string _fleetPassword;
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
        /// Set only when the user confirms going on with an already-registered meter; until then
        /// IsEmptyPassword is false.
        /// </summary>
        private bool _alreadyRegistered;

        /// <summary>
        /// Reports whether a needed password is missing, but only after the already-registered
        /// confirmation; before it, the value is false. After it, stand-alone mode tests
        /// StandAlonePassword, and any other mode gives true when FleetServer or FleetPassword is
        /// null or empty. Change notification for it is raised only in the confirm callback in
        /// OnInitialize.
        /// </summary>
        public bool IsEmptyPassword
        {
            get
            {
                if (_alreadyRegistered)
                {
                    if (IsStandAlone)
                    {
                        return string.IsNullOrEmpty(StandAlonePassword);
                    }
                    else if (string.IsNullOrEmpty(FleetServer) || string.IsNullOrEmpty(FleetPassword))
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
        /// Checked in order: Account with a non-empty AccountCode, then StandAlone with no further
        /// test, then Enterprise with a non-empty FleetServer. Example: IsAccount true with an
        /// empty AccountCode but IsStandAlone also true gives true through the second branch. All
        /// flags false, as after a StandAloneAndSecured status, gives false. Passwords are not
        /// examined.
        /// </summary>
        public bool CanSave
        {

            get
            {
                if (IsAccount && !string.IsNullOrEmpty(AccountCode))
                {
                    return true;
                }
                else if (IsStandAlone)
                {
                    return true;
                }
                else if (IsEnterprise && !string.IsNullOrEmpty(FleetServer))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Set to true only by Save, just before it closes the screen.
        /// </summary>
        public bool IsSuccess { get; set; }
        #endregion Properties

        public ManageRemoteRegistrationSettingsViewModel(Meter meter)
        {
            this._meter = meter;
            // Resolved through Caliburn.Micro's IoC service locator rather than passed in.
            this.BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteRegistrationSettings_Title, _meter.SerialNumber);
        }

        /// <summary>
        /// Copies the passwords out of the view, then closes with IsSuccess set when CanSave
        /// allows; otherwise the dialog stays open and only the copied passwords have changed.
        /// </summary>
        public void Save()
        {
            // Expects the attached view to be a RadWindow whose Content, or the window itself when
            // Content is null, is a ManageRemoteRegistrationSettingsView; otherwise the casts give
            // null and the password reads below throw.
            RadWindow view = this.GetView() as RadWindow;

            object firstChild = view.Content ?? view;
            ManageRemoteRegistrationSettingsView manageRemoteRegistrationSettingsView = firstChild as ManageRemoteRegistrationSettingsView;
            // Each assignment goes through the notifying setter, so CanSave is re-raised before it
            // is tested below.
            AccountPassword = manageRemoteRegistrationSettingsView.AccountPassword.Password;
            FleetPassword = manageRemoteRegistrationSettingsView.FleetPassword.Password;
            StandAlonePassword = manageRemoteRegistrationSettingsView.StandAlonePassword.Password;

            if (CanSave)
            {
                IsSuccess = true;
                TryClose();
            }
        }
        /// <summary>
        /// Closes without touching IsSuccess; also called when the user declines the
        /// already-registered confirmation.
        /// </summary>
        public void Cancel()
        {
            TryClose();
        }

        /// <summary>
        /// Runs on first activation: shows the busy message, requests the registration status and
        /// sets up the mode from the reply.
        /// </summary>
        protected override void OnInitialize()
        {
            BusyMessage = ApplicationStrings.ManageRemoteRegistrationSettings_Read_BusyMessage;
            // Paired with RemoveWatch at the start of the callback, so the busy state ends whether
            // or not the request succeeded.
            BusyWatcher.AddWatch();
            var getRegistrationStatusOp = new WebServiceResult<RegistrationStatus>(s => s.GetRegistrationStatus(_meter.Id), (e) =>
            {
                BusyWatcher.RemoveWatch();
                // Only a result accepted by ErrorHelper.EnsureExecuteOK changes the view model;
                // otherwise the flags keep their defaults.
                if (ErrorHelper.EnsureExecuteOK(e))
                {
                    var status = e.Result;
                    switch (status)
                    {
                        // An unregistered meter starts in stand-alone mode, which CanSave accepts
                        // with no further input, and no confirmation is shown.
                        case RegistrationStatus.None:
                            IsStandAlone = true;
                            break;
                        case RegistrationStatus.StandAloneAndSecured:
                        case RegistrationStatus.Account:
                        case RegistrationStatus.StandAlone:
                        case RegistrationStatus.Enterprise:
                            // Each flag comes from an equality test, so exactly one is true for
                            // Account, StandAlone or Enterprise, and all three end false for
                            // StandAloneAndSecured. Example: Enterprise gives IsAccount false,
                            // IsStandAlone false and IsEnterprise true, and the option text
                            // becomes the enterprise radio-button label.
                            IsAccount = status == RegistrationStatus.Account;
                            IsStandAlone = status == RegistrationStatus.StandAlone;
                            IsEnterprise = status == RegistrationStatus.Enterprise;
                            // Stays empty for StandAloneAndSecured, since no flag matches, so the
                            // message is formatted with an empty option.
                            string option = string.Empty;
                            if (IsAccount)
                            {
                                option = ApplicationStrings.ManageRemoteRegistrationSettings_Account_RadioButton_Content;
                            }
                            else if (IsStandAlone)
                            {
                                option = ApplicationStrings.ManageRemoteRegistrationSettings_StandAlone_RadioButton_Content;
                            }
                            else if (IsEnterprise)
                            {
                                option = ApplicationStrings.ManageRemoteRegistrationSettings_Enterprise_RadioButton_Content;
                            }
                            // Asks whether to go on with a meter that is already registered.
                            // Accepting sets _alreadyRegistered and re-notifies IsEmptyPassword;
                            // declining closes the dialog through Cancel.
                            TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.ManageRemoteRegistrationSettings_AlreadyRegistered_Confirm_Message, _meter.SerialNumber, option), () =>
                                {
                                    _alreadyRegistered = true;
                                    NotifyOfPropertyChange(() => IsEmptyPassword);
                                }, () => { Cancel(); } );
                            break;
                    }
                }
            });
            // Starts the request built above; every state change happens in its completion
            // callback.
            getRegistrationStatusOp.BeginExecute();
        }
    }

}
