/*
 * Keeps one shared record of the client's sign-in state and drives the dialogs that establish it.
 * Initialize stores the write password and, if the user is not yet authenticated, starts the
 * CheckIfAuthenticationRequired coroutine. That coroutine reads a configuration flag and, when
 * LDAP authentication is on, loads the user's details from a web service, shows a Login or Locked
 * dialog and then runs the write-password check. ClearLogin wipes the state, raises LoggedOutEvent
 * and starts the same check again. Setters raise change notifications so bound views update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Security;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Services
{
    /// <summary>
    /// The shared creation policy gives every importer the same instance, so all of them see one
    /// authentication state.
    /// </summary>
    [Export(typeof(OspreyAuthenticationService)), PartCreationPolicy(CreationPolicy.Shared)]
    public class OspreyAuthenticationService : PropertyChangedBase
    {
        private bool _isAuthenticated;
        private bool _isWritePasswordCorrect;
        private string _writePassword;
        /// <summary>
        /// Starts true, so before any check has run, IsWritePasswordVerified reports true.
        /// </summary>
        private bool _isWritePasswordVerified = true;
        private bool _isWindowsUserAuthenticated;
        private string _domain;
        private string _domainUserName;
        private string _domainPassword;
        private string _radiusUserName;
        private string _radiusPassword;
        private string _domainUserNameFormatted;

        /// <summary>
        /// Starts with an empty delegate, so raising the event with no subscribers does nothing.
        /// </summary>
        public event EventHandler<EventArgs> LoggedOutEvent = delegate { };

        [ImportingConstructor]
        public OspreyAuthenticationService()
        { }

        protected virtual void OnLoggedOutEvent(EventArgs args)
        {
            var handler = LoggedOutEvent;
            if (handler != null) handler(this, args);
        }

        public bool IsAuthenticated
        {
            get
            {
                return _isAuthenticated;
            }
            set
            {
                _isAuthenticated = value;
                // Also notifies IsWindowsUserAuthenticated without changing it, so bindings that
                // read both values are refreshed together.
                NotifyOfPropertyChange(() => IsAuthenticated);
                NotifyOfPropertyChange(() => IsWindowsUserAuthenticated);
            }
        }

        public bool IsWindowsUserAuthenticated
        {
            get
            {
                return _isWindowsUserAuthenticated;
            }
            set
            {
                _isWindowsUserAuthenticated = value;
                NotifyOfPropertyChange(() => IsWindowsUserAuthenticated);
            }
        }
        
        public bool IsWritePasswordVerified
        {
            get
            {
                return _isWritePasswordVerified;
            }
            set
            {
                _isWritePasswordVerified = value;
                NotifyOfPropertyChange(() => IsWritePasswordVerified);
            }
        }

        public string WritePassword
        {
            get
            {
                return _writePassword;
            }
            private set
            {
                _writePassword = value;
            }
        }

        public string Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                _domain = value;
                NotifyOfPropertyChange(() => Domain);
            }
        }

        public string DomainUserName
        {
            get
            {
                return _domainUserName;
            }
            set
            {
                _domainUserName = value;
                NotifyOfPropertyChange(() => DomainUserName);
                // Only a non-empty name updates the welcome text. ClearLogin sets the name to
                // empty, so DomainUserNameFormatted keeps the previous user's text. For example,
                // after "abc" it holds the text formatted with "ABC", and it still holds that text
                // after clearing.
                if (!string.IsNullOrEmpty(_domainUserName))
                {
                    DomainUserNameFormatted = string.Format(ApplicationStrings.NavBar_LoggedIn_Welcome, DomainUserName.ToUpper());
                }
            }
        }

        public string DomainUserNameFormatted
        {
            get
            {
                return _domainUserNameFormatted;
            }
            set
            {
                _domainUserNameFormatted = value;
                NotifyOfPropertyChange(() => DomainUserNameFormatted);
            }
        }

        public string DomainPassword
        {
            get
            {
                return _domainPassword;
            }
            set
            {
                _domainPassword = value;
                NotifyOfPropertyChange(() => DomainPassword);
            }
        }

        public string RadiusUserName
        {
            get
            {
                return _radiusUserName;
            }
            set
            {
                _radiusUserName = value;
                NotifyOfPropertyChange(() => RadiusUserName);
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
                _radiusPassword = value;
                NotifyOfPropertyChange(() => RadiusPassword);
            }
        }

        private void GetUserAuthenticationCompleted(GetUserAuthenticationCompletedEventArgs e)
        {
            // The result is copied only when EnsureExecuteOK returns true. Otherwise Domain and
            // DomainUserName keep their earlier values, and those values decide whether the Login
            // or the Locked dialog is shown. DomainPassword is never set from the result.
            if (ErrorHelper.EnsureExecuteOK(e))
            {
                Domain = e.Result.Domain;
                DomainUserName = e.Result.DomainUserName;
                RadiusUserName = e.Result.RadiusUserName;
                RadiusPassword = e.Result.RadiusPassword;
            }
        }

        public void Initialize(string writePassword, bool isNewSession)
        {
            // On a new session for a user who is already authenticated, ClearLogin restarts the
            // check and returns early, so writePassword is not stored and WritePassword keeps its
            // earlier value.
            if (isNewSession && IsAuthenticated)
            {
                ClearLogin();
                return;
            }
            WritePassword = writePassword;
            if (!IsAuthenticated)
            {
                // The coroutine is only started here, so Initialize returns before the
                // configuration read, the service call and any dialog have finished.
                CheckIfAuthenticationRequired().Run();
            }
        }

        public void PeformWritePasswordCheck()
        {
            // The dialog appears only when a write password exists and has not yet been confirmed.
            // The confirmed flag is reset only by ClearLogin, so after one success later calls go
            // straight to the else branch.
            if (!string.IsNullOrEmpty(WritePassword) && !_isWritePasswordCorrect)
            {
                IsWritePasswordVerified = false;
                var manager = new TelerikWindowManager();
                var viewModel = new Features.Shell.WritePasswordViewModel(_writePassword);
                manager.ShowDialog(viewModel);
                viewModel.Deactivated += (sender, args) =>
                {
                    if (viewModel.IsSuccess)
                    {
                        IsWritePasswordVerified = true;
                        // This is where IsAuthenticated becomes true, and only after the write
                        // password is confirmed. If there is no write password, IsAuthenticated
                        // stays false, and each later Initialize call starts the check again.
                        IsAuthenticated = true;
                        _isWritePasswordCorrect = true;
                    }
                    else
                    {
                        // On failure IsWritePasswordVerified stays false and an alert is shown;
                        // the user is not asked again until the next check.
                        TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ShellView_WritePassword_Disabled, ApplicationStrings.OkButton);
                    }
                };
            }
            else
            {
                IsWritePasswordVerified = true;
            }
        }

        public void ShowLoggedInUser()
        {
            var manager = new TelerikWindowManager();
            var viewModel = new LoginViewModel(LoginViewModel.ScreenMode.LoggedIn);
            manager.ShowDialog(viewModel);
            viewModel.Deactivated += (sender, args) =>
            {
                // A logout from the logged-in dialog closes the main window instead of returning
                // to a login screen.
                if (viewModel.IsLogoutSuccess)
                {
                    // close the app clicking log out.
                    App.Current.MainWindow.Close();
                }
            };
        }

        private void ClearLogin()
        {
            // State is reset before the event is raised and before the check restarts, so
            // listeners see the cleared values and the next dialog starts from empty credentials.
            IsAuthenticated = false;
            IsWindowsUserAuthenticated = false;
            IsWritePasswordVerified = false;
            _isWritePasswordCorrect = false;
            Domain = string.Empty;
            DomainUserName = string.Empty;
            RadiusUserName = string.Empty;
            RadiusPassword = string.Empty;
            OnLoggedOutEvent(EventArgs.Empty);
            CheckIfAuthenticationRequired().Run();
        }

        /// <summary>
        /// A Caliburn.Micro coroutine: each yielded IResult completes before the code after it
        /// runs. This lets the flag read and the service call finish before their values are
        /// tested.
        /// </summary>
        private IEnumerable<IResult> CheckIfAuthenticationRequired()
        {
            var isLDAPAuthenticationEnabled = false;
            // The flag defaults to false. If the read fails, the error goes to EnsureExecuteOK,
            // the flag stays false and only the write-password check runs.
            yield return SilverLightConfig.GetEnvironmentVariable("Osprey.LDAPAuthenticationEnabled", false, result => isLDAPAuthenticationEnabled = result, e => ErrorHelper.EnsureExecuteOK(e));
            if (isLDAPAuthenticationEnabled)
            {
                // When this result completes, GetUserAuthenticationCompleted has already filled
                // Domain, DomainUserName and the RADIUS fields, which the test below depends on.
                yield return new WebServiceResult<OspreyConfigServiceClient, GetUserAuthenticationCompletedEventArgs>(s => s.GetUserAuthenticationAsync(), GetUserAuthenticationCompleted);
                // show Login screen if user name and password are not set.
                if (string.IsNullOrEmpty(Domain) || string.IsNullOrEmpty(DomainUserName))
                {
                    var manager = new TelerikWindowManager();
                    var viewModel = new LoginViewModel(LoginViewModel.ScreenMode.Login);
                    // The CanClose setting stops the dialog from being dismissed without a login
                    // or logout result.
                    manager.ShowDialog(viewModel, null, new Dictionary<string, object> { { "CanClose", false } });
                    viewModel.Deactivated += (sender, args) =>
                    {
                        if (viewModel.IsLoginSuccess)
                        {
                            IsWindowsUserAuthenticated = true;
                            PeformWritePasswordCheck();
                        }
                        else if (viewModel.IsLogoutSuccess)
                        {
                            // A logout from the login screen clears the state and restarts the
                            // check, which shows the Login dialog again.
                            ClearLogin();
                        }
                    };
                }
                else
                {
                    var manager = new TelerikWindowManager();
                    // The Locked mode is used when the service returned a domain and user name.
                    var viewModel = new LoginViewModel(LoginViewModel.ScreenMode.Locked);
                    manager.ShowDialog(viewModel, null, new Dictionary<string, object> { { "CanClose", false } });
                    viewModel.Deactivated += (sender, args) =>
                    {
                        if (viewModel.IsLoginSuccess)
                        {
                            IsWindowsUserAuthenticated = true;
                        }
                        // Unlike the Login branch, the write-password check runs here whether or
                        // not the login succeeded.
                        PeformWritePasswordCheck();
                    };
                }
            }
            else
            {
                PeformWritePasswordCheck();
            }
        }
    }
}
