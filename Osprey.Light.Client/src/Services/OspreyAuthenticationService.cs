/*
 * Keeps the client's login state in one shared, change-notifying service and runs the sign-in
 * flow. Initialize either resets a live session or starts CheckIfAuthenticationRequired as a
 * Caliburn.Micro coroutine. That coroutine reads an LDAP flag and the server config. When LDAP is
 * enabled, it also loads the user's identity, shows a modal login dialog and asks the server about
 * admin rights. For non-system-admins it may end in PeformWritePasswordCheck, whose successful
 * prompt is the one place here that sets IsAuthenticated to true. ClearLogin wipes the state,
 * raises LoggedOutEvent and restarts the coroutine.
 */
namespace Osprey.Light.Client.Services
{
    #region

    using Caliburn.Micro;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq.Expressions;
    using System.Windows;

    using Osprey.Common;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Framework;
    using Osprey.Light.Client.Assets.Resources;
    using Osprey.Light.Client.Features.Security;
    using Osprey.Light.Client.Features.Shell;
    using System.Security;
    using System.Net;
    using Osprey.Light.Client.Framework;

    #endregion

    /// <summary>
    /// Shared creation makes MEF hand every importer the same instance within a container, so all
    /// views and services see one login state.
    /// </summary>
    [Export(typeof(OspreyAuthenticationService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class OspreyAuthenticationService : PropertyChangedBase
    {
        #region Fields

        private bool _isAuthenticated;
        /// <summary>
        /// Has no property and raises no change notification. It is set only by a successful
        /// write-password dialog and reset by ClearLogin. Once true, PeformWritePasswordCheck no
        /// longer prompts.
        /// </summary>
        private bool _isWritePasswordCorrect;

        private SecureString _writePassword;

        private bool _isWindowsUserAuthenticated;

        /// <summary>
        /// Starts true, so views treat the write password as verified before any check runs.
        /// PeformWritePasswordCheck drops it to false while its dialog is open, and ClearLogin also
        /// sets it false.
        /// </summary>
        private bool _isWritePasswordVerified = true;

        private String _domain;
        private String _domainUserName;
        private String _encryptedDomainPassword;
        private String _radiusUserName;
        private String _encryptedRadiusPassword;

        private String _domainUserNameFormatted;

        private bool _isAdminUser;

        private bool _isSystemAdminUser;

        private bool _useWritePassword;

        #endregion

        #region Properties

        public bool IsAuthenticated
        {
            get
            {
                return this._isAuthenticated;
            }
            set
            {
                this._isAuthenticated = value;
                this.NotifyOfPropertyChange(() => this.IsAuthenticated);
                // IsWindowsUserAuthenticated is announced here too, although its value is
                // unchanged, so bindings on it re-read whenever authentication flips.
                this.NotifyOfPropertyChange(() => this.IsWindowsUserAuthenticated);
            }
        }

        public bool IsWindowsUserAuthenticated
        {
            get
            {
                return this._isWindowsUserAuthenticated;
            }
            set
            {
                this._isWindowsUserAuthenticated = value;
                this.NotifyOfPropertyChange(() => this.IsWindowsUserAuthenticated);
            }
        }

        public bool IsWritePasswordVerified
        {
            get
            {
                return this._isWritePasswordVerified;
            }
            set
            {
                this._isWritePasswordVerified = value;
                this.NotifyOfPropertyChange(() => this.IsWritePasswordVerified);
            }
        }

        public SecureString WritePassword
        {
            get
            {
                return this._writePassword;
            }
            // Only this class assigns it: Initialize stores the caller's value, and the config
            // response in CheckIfAuthenticationRequired later replaces it with the server's value
            // or null.
            private set
            {
                this._writePassword = value;
                this.NotifyOfPropertyChange(() => this.WritePassword);
            }
        }

        public String Domain
        {
            get
            {
                return this._domain;
            }
            set
            {
                this._domain = value;
                this.NotifyOfPropertyChange(() => this.Domain);
            }
        }

        public String DomainUserName
        {
            get
            {
                return this._domainUserName;
            }
            set
            {
                this._domainUserName = value;
                this.NotifyOfPropertyChange(() => this.DomainUserName);
                // The welcome text is rebuilt only for a non-empty name. For example, "abc" is
                // upper-cased to "ABC" and inserted into the NavBar_LoggedIn_Welcome format.
                // Setting an empty name, as ClearLogin does, leaves the previous formatted text in
                // place.
                if (!String.IsNullOrEmpty(this._domainUserName))
                {
                    this.DomainUserNameFormatted = string.Format(ApplicationStrings.NavBar_LoggedIn_Welcome, this.DomainUserName.ToUpper());
                }
            }
        }

        public string DomainUserNameFormatted
        {
            get
            {
                return this._domainUserNameFormatted;
            }
            set
            {
                this._domainUserNameFormatted = value;
                this.NotifyOfPropertyChange(() => this.DomainUserNameFormatted);
            }
        }

        public String EncryptedDomainPassword
        {
            get
            {
                return this._encryptedDomainPassword;
            }
            set
            {
                this._encryptedDomainPassword = value;
                this.NotifyOfPropertyChange(() => this.EncryptedDomainPassword);
            }
        }

        public String RadiusUserName
        {
            get
            {
                return this._radiusUserName;
            }
            set
            {
                this._radiusUserName = value;
                this.NotifyOfPropertyChange(() => this.RadiusUserName);
            }
        }

        public String EncryptedRadiusPassword
        {
            get
            {
                return this._encryptedRadiusPassword;
            }
            set
            {
                this._encryptedRadiusPassword = value;
                this.NotifyOfPropertyChange(() => this.EncryptedRadiusPassword);
            }
        }

        public bool IsAdminUser
        {
            get
            {
                return this._isAdminUser;
            }
            set
            {
                this._isAdminUser = value;
                this.NotifyOfPropertyChange(() => this.IsAdminUser);
            }
        }

        public bool IsSystemAdminUser
        {
            get
            {
                return this._isSystemAdminUser;
            }
            set
            {
                this._isSystemAdminUser = value;
                this.NotifyOfPropertyChange(() => this.IsSystemAdminUser);
            }
        }

        public bool UseWritePassword
        {
            get
            {
                return this._useWritePassword;
            }
            set
            {
                this._useWritePassword = value;
                this.NotifyOfPropertyChange(() => this.UseWritePassword);
            }
        }
        #endregion


        #region Events

        /// <summary>
        /// Starts with an empty handler, so the event is non-null with no subscribers and the
        /// default handler cannot be unsubscribed from outside.
        /// </summary>
        public event EventHandler<EventArgs> LoggedOutEvent = (a, b) =>
        {
        };

        #endregion

        #region Constructors and Destructors

        [ImportingConstructor]
        public OspreyAuthenticationService()
        {
            
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// On a new session with a user already authenticated, only ClearLogin runs, which restarts
        /// the check itself. The passed password is not stored in that case. Otherwise the password
        /// is stored and the check starts only when nobody is authenticated.
        /// </summary>
        public void Initialize(SecureString writePassword, bool isNewSession)
        {
            if (isNewSession && this.IsAuthenticated)
            {
                this.ClearLogin();
                return;
            }

            this.WritePassword = writePassword;
            if (!this.IsAuthenticated)
            {
                CoroutineExtensions.Run(this.CheckIfAuthenticationRequired());
            }
        }

        public void PeformWritePasswordCheck()
        {
            // Prompts only when all three hold: the server config turned the feature on, the
            // SecureString converts to a non-empty plain string via NetworkCredential, and this
            // session has not already passed the prompt.
            if (this.UseWritePassword &&
                !String.IsNullOrEmpty(new NetworkCredential(String.Empty, this.WritePassword).Password) &&
                !this._isWritePasswordCorrect)
            {
                // Held false while the dialog is open, so bindings on IsWritePasswordVerified
                // reflect the pending check.
                this.IsWritePasswordVerified = false;

                var window = new TelerikWindowManager();

                var viewModel = new WritePasswordViewModel(this._writePassword);
                // Runs when the dialog closes. Success sets all three flags together. Failure only
                // shows an alert and leaves them false, so the prompt will appear again on the
                // next call.
                viewModel.Deactivated += (sender, args) =>
                    {
                        if (viewModel.IsSuccess)
                        {
                            this.IsWritePasswordVerified = true;
                            this.IsAuthenticated = true;
                            this._isWritePasswordCorrect = true;
                        }
                        else
                        {
                            TelerikWindowManager.Alert(
                                ApplicationStrings.Information, 
                                ApplicationStrings.ShellView_WritePassword_Disabled, 
                                ApplicationStrings.OkButton);
                        }
                    };

                window.ShowDialog(viewModel);
            }
            else
            {
                // No prompt is needed here, so the password counts as verified. IsAuthenticated is
                // left unchanged on this path.
                this.IsWritePasswordVerified = true;
            }
        }
        
        /// <summary>
        /// Opens the login dialog in its logged-in mode, which shows the current user.
        /// </summary>
        public void ShowLoggedInUser()
        {
            var window = new TelerikWindowManager();

            var viewModel = new LoginViewModel(LoginViewModel.ScreenMode.LoggedIn);

            // Close the main window if the logout has occurred.
            viewModel.Deactivated += (sender, args) =>
            {
                if (viewModel.IsLogoutSuccess)
                {
                    Application.Current.MainWindow.Close();
                }
            };

            window.ShowDialog(viewModel);
        }

        #endregion

        #region Methods

        protected virtual void OnLoggedOutEvent(EventArgs args)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = this.LoggedOutEvent;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Flags and identity are cleared before LoggedOutEvent is raised, so handlers already see
        /// the logged-out state. The coroutine then runs again to prompt for a new login.
        /// EncryptedDomainPassword and DomainUserNameFormatted are not touched here.
        /// </summary>
        private void ClearLogin()
        {
            this.IsAuthenticated = false;
            this.IsWindowsUserAuthenticated = false;
            this.IsWritePasswordVerified = false;

            this._isWritePasswordCorrect = false;
            this.IsAdminUser = false;
            this.IsSystemAdminUser = false;

            this.Domain = string.Empty;
            this.DomainUserName = string.Empty;
            this.RadiusUserName = string.Empty;
            this.EncryptedRadiusPassword = null;

            this.OnLoggedOutEvent(EventArgs.Empty);

            CoroutineExtensions.Run(this.CheckIfAuthenticationRequired());
        }

        /// <summary>
        /// Checks if a specific user has been authenticated and whether they have rights to use the application.
        /// </summary>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        private IEnumerable<IResult> CheckIfAuthenticationRequired()
        {
            // The callbacks below assign to this captured local. Each yield return waits for its
            // result to complete before the coroutine moves on, so the flag is set before the LDAP
            // branch reads it. False is passed as the default value.
            bool isLDAPAuthenticationEnabled = false;

            yield return SilverLightConfig.GetEnvironmentVariable<bool>("Osprey.LDAPAuthenticationEnabled", false, result => { isLDAPAuthenticationEnabled = result; }, e => ErrorHelper.EnsureExecuteOK(e));

            yield return new WebServiceResult<OspreyConfig>(s => s.ListConfig(), e =>
            {
                if (ErrorHelper.EnsureExecuteOK(e))
                {
                    this.UseWritePassword = e.Result == null ? false : e.Result.UseWritePassword;
                    byte[] key;
                    // UseWritePassword becomes false when no config is returned. WritePassword
                    // becomes the decrypted bytes read as UTF-8, or null when there is no config
                    // or decryption fails. If the call itself fails, neither value changes.
                    if (e.Result != null && StringEncryption.DecryptString(e.Result.EncryptedWritePassword, out key))
                    {
                        this.WritePassword = new NetworkCredential(String.Empty, System.Text.Encoding.UTF8.GetString(key)).SecurePassword;
                    }
                    else
                    {
                        this.WritePassword = null;
                    }
                }
            });

            if (isLDAPAuthenticationEnabled)
            {
                
                // The coroutine waits for this call, so the fields read just below already hold
                // the server's values when it succeeds.
                yield return new WebServiceResult<UserAuthentication>(s => s.GetUserAuthentication(), e =>
                {
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        this.Domain = e.Result.Domain;
                        this.DomainUserName = e.Result.DomainUserName;
                        this.RadiusUserName = e.Result.RadiusUserName;
                        this.EncryptedRadiusPassword = e.Result.EncryptedRadiusPassword;
                    }
                });

                // The RADIUS user name and encrypted RADIUS password go into the domain fields of
                // this request object, with no plain domain password. The admin queries below send
                // this object.
                var user = new UserAuthentication();
                user.DomainUserName = this.RadiusUserName;
                user.DomainPassword = null;
                user.EncryptedDomainPassword = this.EncryptedRadiusPassword;
                user.Domain = this.Domain;

                //
                // If no one is logged on then prompt with login.
                //
                var window = new TelerikWindowManager();

                var viewModel = new LoginViewModel(LoginViewModel.ScreenMode.Login);
                // After a successful login, the request is refilled from whatever identity the
                // service holds when the dialog closes, with the RADIUS name in its own field.
                viewModel.Deactivated += (sender, args) =>
                    {
                        if (viewModel.IsLoginSuccess)
                        {
                            this.IsWindowsUserAuthenticated = true;

                            user.DomainUserName = this.DomainUserName;
                            user.Domain = this.Domain;
                            user.RadiusUserName = this.RadiusUserName;
                        }
                    };

                //
                // CanClose is set to false to ensure that the user is logged in to Windows... 
                // the main window should not open unless this flag is not true.
                //
                var windowProperties = new Dictionary<string, object> { { "CanClose", false } };

                window.ShowDialog(viewModel, null, windowProperties);

                // 
                // Once a user has logged in, test to see if they are an administrator.
                //
                yield return new WebServiceResult<bool>(s => s.IsOspreyUserAdministrator(user), e =>
                {
                    // When the call fails, IsAdminUser keeps its previous value, which is false
                    // after ClearLogin.
                    var isOk = ErrorHelper.EnsureExecuteOK(e);
                    if (isOk)
                    {
                        this.IsAdminUser = e.Result;
                    }
                });

                yield return new WebServiceResult<bool>(s => s.IsOspreyUserSystemAdministrator(user), e =>
                {
                    var isOk = ErrorHelper.EnsureExecuteOK(e);
                    if (isOk)
                    {
                        // A failed call leaves IsSystemAdminUser and everything below untouched.
                        this.IsSystemAdminUser = e.Result;

                        // System administrators skip the write-password prompt, so for them this
                        // flow never sets IsAuthenticated. Other users are prompted only when the
                        // config enabled the feature.
                        if (!this.IsSystemAdminUser && this.UseWritePassword)
                        {
                            this.PeformWritePasswordCheck();
                        }
                    }
                });

            }
        }

        #endregion
    }
}
