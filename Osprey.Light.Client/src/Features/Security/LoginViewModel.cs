/*
 * Backs a login dialog that runs in one of three modes chosen at construction and applied in
 * OnActivate, which sets which buttons and fields are shown and pre-fills them from the shared
 * authentication service. The password boxes push their text in through the PasswordChanged
 * handlers, and each password is kept as a SecureString. Login and Unlock run PerformLogin as a
 * coroutine: it authenticates the domain user first and then, if radius credentials are filled in,
 * the meter user. Only after a successful step are the credentials written back to the service and
 * the dialog closed. Each command registers a busy watch before its web call and removes it when
 * the call returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Caliburn.Micro;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Services;

namespace Osprey.Light.Client.Features.Security
{
    /// <summary>
    /// Derives from DataErrorInfo, which provides Validate and RunValidators for the
    /// CustomValidation attributes below.
    /// </summary>
    public class LoginViewModel : DataErrorInfo
    {
        #region PrivateMembers

        private string _busyMessage;
        private string _domainUserName;
        /// <summary>
        /// Null until a password is first assigned; the visible property converts it to and from
        /// plain text through NetworkCredential.
        /// </summary>
        private SecureString _domainPassword;
        private string _radiusUserName;
        private SolidColorBrush _radiusPassColor;
        private SecureString _radiusPassword;
        /// <summary>
        /// Resolved from the IoC container and shared beyond this dialog. OnActivate and CanUpdate
        /// read stored credentials from it, and the successful command paths write to it.
        /// </summary>
        private readonly OspreyAuthenticationService _authenticationService;
        /// <summary>
        /// Filled by PerformLogin when it splits DomainUserName into domain and user parts, then
        /// copied into the authentication service.
        /// </summary>
        private string _domain;
        private string _username;
        /// <summary>
        /// Starts true; only Locked mode hides the radius section.
        /// </summary>
        private bool _isInstrumentAuthenticationVisible = true;
        private ScreenMode _screenMode;
        private bool _isLoginVisible;
        private bool _isLogoutVisible;
        private bool _isUnlockVisible;
        private bool _isUpdateVisible;
        private bool _isDomainPasswordVisible;
        private bool _isDomainUserNameEditable;
        /// <summary>
        /// Holds the name of the view element that should take focus; OnActivate sets it to either
        /// the user name field or the domain password box.
        /// </summary>
        private string _focusTriggerElement;

        #endregion

        #region Constuctor

        /// <summary>
        /// The mode is only stored here; nothing is shown or filled in until the screen is
        /// activated.
        /// </summary>
        public LoginViewModel(ScreenMode screenMode)
        {
            _screenMode = screenMode;
            _authenticationService = IoC.Get<OspreyAuthenticationService>();

            BusyWatcher = IoC.Get<IBusyWatcher>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// These three flags are set to true just before TryClose on the matching successful path,
        /// and nothing here resets them.
        /// </summary>
        public bool IsLoginSuccess { get; set; }
        public bool IsLogoutSuccess { get; set; }
        public bool IsUnlockSuccess { get; set; }

        public IBusyWatcher BusyWatcher { get; set; }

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

        [CustomValidation(typeof(LoginViewModel), "ValidateDomainUserName")]
        public string DomainUserName
        {
            get { return _domainUserName; }
            set
            {
                // If Validate rejects the value, the backing field keeps its previous value and no
                // change is announced.
                if (Validate(value, () => DomainUserName))
                {
                    if (_domainUserName != value)
                    {
                        _domainUserName = value;
                        NotifyOfPropertyChange(() => DomainUserName);
                        // CanLogin depends on this field, so the login guard must be re-evaluated
                        // on every change.
                        NotifyOfPropertyChange(() => CanLogin);
                    }
                }
            }
        }

        [CustomValidation(typeof(LoginViewModel), "ValidateDomainPassword")]
        public string VisibleDomainPassword
        {
            // Rebuilds the plain-text password from the SecureString on each read.
            get { return new NetworkCredential("", _domainPassword).Password; }
            set
            {
                if (Validate(value, () => VisibleDomainPassword))
                {
                    // Compares plain texts so that an unchanged password raises no notifications.
                    if (new NetworkCredential("", _domainPassword).Password != value)
                    {
                        _domainPassword = new NetworkCredential("", value).SecurePassword;
                        NotifyOfPropertyChange(() => VisibleDomainPassword);
                        NotifyOfPropertyChange(() => CanLogin);
                    }
                }
            }
        }

        public string RadiusUserName
        {
            get { return _radiusUserName; }
            // Unlike DomainUserName, this setter has no validation and no equality check, so it
            // always raises notifications.
            set
            {
                _radiusUserName = value;
                NotifyOfPropertyChange(() => RadiusUserName);
                NotifyOfPropertyChange(() => CanUpdate);
            }
        }

        public string VisibleRadiusPassword
        {
            get { return new NetworkCredential("", _radiusPassword).Password; }
            set
            {
                // The colour is computed from the new text before it is stored, so the strength
                // indicator and the password change together.
                _radiusPassColor = GetPassBoxColor(value);
                _radiusPassword = new NetworkCredential("", value).SecurePassword;
                NotifyOfPropertyChange(() => VisibleRadiusPassword);
                NotifyOfPropertyChange(() => RadiusPassColor);
                NotifyOfPropertyChange(() => CanUpdate);
            }
        }

        public SolidColorBrush RadiusPassColor
        {
            get { return _radiusPassColor; }
            set
            {
                _radiusPassColor = value;
                NotifyOfPropertyChange(() => RadiusPassColor);
            }
        }

        /// <summary>
        /// By the Caliburn.Micro naming convention this guards the Login action: it is true only
        /// when both the user name and the password are non-empty.
        /// </summary>
        public bool CanLogin
        {
            get { return !string.IsNullOrEmpty(DomainUserName) && !string.IsNullOrEmpty(VisibleDomainPassword); }
        }

        public bool CanUpdate
        {
            get
            {
                string rp = null;
                byte[] rpbytes;
                // Decrypts the stored radius password; if decryption fails, rp stays null.
                if (StringEncryption.DecryptString(_authenticationService.EncryptedRadiusPassword, out rpbytes)) rp = Encoding.UTF8.GetString(rpbytes);
                // True when either the user name or the password differs from what the service
                // holds. After a successful Update both values match, so it turns false.
                return RadiusUserName != _authenticationService.RadiusUserName || VisibleRadiusPassword != rp;
            }
        }

        public bool IsInstrumentAuthenticationVisible
        {
            get { return _isInstrumentAuthenticationVisible; }
            set
            {
                _isInstrumentAuthenticationVisible = value;
                NotifyOfPropertyChange(() => IsInstrumentAuthenticationVisible);
            }
        }

        public bool IsLoginVisible
        {
            get { return _isLoginVisible; }
            set
            {
                _isLoginVisible = value;
                NotifyOfPropertyChange(() => IsLoginVisible);
            }
        }

        public bool IsLogoutVisible
        {
            get { return _isLogoutVisible; }
            set
            {
                _isLogoutVisible = value;
                NotifyOfPropertyChange(() => IsLogoutVisible);
            }
        }

        public bool IsUnlockVisible
        {
            get { return _isUnlockVisible; }
            set
            {
                _isUnlockVisible = value;
                NotifyOfPropertyChange(() => IsUnlockVisible);
            }
        }

        public bool IsUpdateVisible
        {
            get { return _isUpdateVisible; }
            set
            {
                _isUpdateVisible = value;
                NotifyOfPropertyChange(() => IsUpdateVisible);
            }
        }
        public bool IsDomainPasswordVisible
        {
            get { return _isDomainPasswordVisible; }
            set
            {
                _isDomainPasswordVisible = value;
                NotifyOfPropertyChange(() => IsDomainPasswordVisible);
            }
        }
        public bool IsDomainUserNameEditable
        {
            get { return _isDomainUserNameEditable; }
            set
            {
                _isDomainUserNameEditable = value;
                NotifyOfPropertyChange(() => IsDomainUserNameEditable);
            }
        }
        public string FocusTriggerElement
        {
            get { return _focusTriggerElement; }
            set
            {
                _focusTriggerElement = value;
                NotifyOfPropertyChange(() => FocusTriggerElement);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// The busy watch added here is removed inside PerformLogin once the domain call returns.
        /// Run drives the iterator one web call at a time.
        /// </summary>
        public void Login()
        {
            BusyMessage = ApplicationStrings.Login_LoggingIn_BusyMessage;
            BusyWatcher.AddWatch(false, 20000);
            PerformLogin().Run();
        }

        public void Logout()
        {
            BusyMessage = ApplicationStrings.Login_LoggingOut_BusyMessage;
            BusyWatcher.AddWatch(false, 20000);

            new WebServiceResult(s => s.LogoutOspreyAndMeterUsers(), e =>
            {
                // The watch is removed before the result is checked, so it is cleared on failure
                // as well.
                BusyWatcher.RemoveWatch();

                // Only a successful call marks logout and closes the dialog; otherwise the dialog
                // stays open.
                if (e.EnsureExecuteOK())
                {
                    IsLogoutSuccess = true;
                    TryClose();
                }
            }).BeginExecute();
        }

        /// <summary>
        /// Closes the dialog without setting any success flag.
        /// </summary>
        public void Cancel()
        {
            TryClose();
        }

        public void Update()
        {
            BusyMessage = ApplicationStrings.Login_Updating_BusyMessage;
            BusyWatcher.AddWatch(false, 20000);

            // RadiusPassword is left null, so only the encrypted form of the password is sent.
            var user = new UserAuthentication
            {
                RadiusUserName = RadiusUserName,
                RadiusPassword = null,
                EncryptedRadiusPassword = StringEncryption.EncryptString(VisibleRadiusPassword)
            };

            new WebServiceResult(s => s.AuthenticateMeterUser(user), e =>
            {
                BusyWatcher.RemoveWatch();

                if (e.EnsureExecuteOK())
                {
                    // The service is updated only after the server accepts the credentials, which
                    // also makes CanUpdate false again.
                    _authenticationService.RadiusUserName = RadiusUserName;
                    _authenticationService.EncryptedRadiusPassword = StringEncryption.EncryptString(VisibleRadiusPassword);
                    TryClose();
                }
            }).BeginExecute();
        }

        /// <summary>
        /// Performs the same steps as Login; Locked mode shows this action instead of Login.
        /// </summary>
        public void Unlock()
        {
            BusyMessage = ApplicationStrings.Login_LoggingIn_BusyMessage;
            BusyWatcher.AddWatch(false, 20000);
            PerformLogin().Run();
        }

        public void PerformKeyPress(KeyEventArgs keyArgs)
        {
            // Return triggers Login only when CanLogin holds. In Locked mode this has the same
            // effect as Unlock.
            if (keyArgs.Key == Key.Return && CanLogin) Login();
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Each yielded WebServiceResult suspends the coroutine until its callback has run, so
        /// isOK, which the lambdas capture, is set before the next step reads it.
        /// </summary>
        private IEnumerable<IResult> PerformLogin()
        {
            var isOK = false;

            _domain = string.Empty;
            _username = DomainUserName;

            // For example, "CORP\jdoe" gives domain "CORP" and user "jdoe". With no backslash the
            // domain stays empty, and with extra backslashes only the first two segments are used,
            // so "a\b\c" gives domain "a" and user "b".
            if (DomainUserName.Contains("\\"))
            {
                _domain = DomainUserName.Split('\\')[0];
                _username = DomainUserName.Split('\\')[1];
            }

            var user = new UserAuthentication
            {
                DomainUserName = _username,
                EncryptedDomainPassword = StringEncryption.EncryptString(VisibleDomainPassword),
                Domain = _domain
            };

            yield return new WebServiceResult(s => s.AuthenticateOspreyUser(user),
                e =>
                {
                    isOK = e.Error == null;
                    // On failure the error message is shown in an alert dialog.
                    if (!isOK) TelerikWindowManager.Alert(ApplicationStrings.Error, e.Error.Message, ApplicationStrings.OkButton);
                });

            // The watch is removed after the domain call whatever its result, so the optional
            // meter call runs without a busy watch.
            BusyWatcher.RemoveWatch();
            // A failed domain login stops here, so nothing is stored in the service.
            if (!isOK) yield break;

            // The domain credentials are stored once the domain step succeeds, even if the meter
            // step later fails.
            _authenticationService.Domain = _domain;
            _authenticationService.DomainUserName = _username;
            _authenticationService.EncryptedDomainPassword = StringEncryption.EncryptString(VisibleDomainPassword);

            // The meter user is authenticated only when both radius fields are non-empty.
            // Otherwise isOK stays true from the domain step and the empty radius values are
            // stored below.
            if (!string.IsNullOrEmpty(RadiusUserName) && !string.IsNullOrEmpty(VisibleRadiusPassword))
            {
                user = new UserAuthentication
                {
                    RadiusUserName = RadiusUserName,
                    RadiusPassword = null,
                    EncryptedRadiusPassword = StringEncryption.EncryptString(VisibleRadiusPassword)
                };

                yield return new WebServiceResult(s => s.AuthenticateMeterUser(user),
                    e =>
                    {
                        // If the meter call fails, the dialog stays open but the domain
                        // credentials set above remain stored.
                        isOK = e.EnsureExecuteOK();
                    });
            }

            if (isOK)
            {
                _authenticationService.RadiusUserName = RadiusUserName;
                _authenticationService.EncryptedRadiusPassword = StringEncryption.EncryptString(VisibleRadiusPassword);
                IsLoginSuccess = true;
                TryClose();
            }
        }

        /// <summary>
        /// CustomValidation calls this static method and passes the view model instance through
        /// context.ObjectInstance; the instance's required-value check is run through
        /// RunValidators.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateDomainUserName(string value, ValidationContext context)
        {
            var results = RunValidators(() =>
            (context.ObjectInstance as LoginViewModel).ValidateValueIsRequired(value, context.MemberName));

            return results;
        }

        /// <summary>
        /// Applies the same required-value rule to the visible domain password.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidateDomainPassword(string value, ValidationContext context)
        {
            var results = RunValidators(() =>
            (context.ObjectInstance as LoginViewModel).ValidateValueIsRequired(value, context.MemberName));

            return results;
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // Each mode turns on only the flags it needs. The visibility flags start false, apart
            // from the instrument section, which starts true.
            switch (_screenMode)
            {
                case ScreenMode.Login:
                    DisplayName = ApplicationStrings.Login_DisplayName_Login;
                    IsLoginVisible = true;
                    IsDomainPasswordVisible = true;
                    IsDomainUserNameEditable = true;
                    // Pre-fills the domain prefix so the user only has to type the name; for
                    // example, domain "CORP" gives "CORP\". Without a stored domain the field
                    // starts empty.
                    DomainUserName = !string.IsNullOrEmpty(_authenticationService.Domain)
                                         ? string.Format("{0}\\", _authenticationService.Domain)
                                         : string.Empty;
                    FocusTriggerElement = "DomainUserName";
                    break;
                // The user name stays read-only and focus goes to the password box. The radius
                // fields are restored so that Unlock re-authenticates the meter user as well.
                case ScreenMode.Locked:
                    DisplayName = ApplicationStrings.Login_DisplayName_Locked;
                    IsInstrumentAuthenticationVisible = false;
                    IsUnlockVisible = true;
                    IsLogoutVisible = true;
                    IsDomainPasswordVisible = true;
                    FocusTriggerElement = "DomainPasswordBox";
                    DomainUserName = string.IsNullOrEmpty(_authenticationService.Domain)
                                         ? _authenticationService.DomainUserName
                                         : string.Format("{0}\\{1}", _authenticationService.Domain,
                                                         _authenticationService.DomainUserName);
                    RadiusUserName = _authenticationService.RadiusUserName;
                    byte[] rp2;
                    // If decryption fails, the password becomes null, and GetPassBoxColor then
                    // returns red.
                    VisibleRadiusPassword = StringEncryption.DecryptString(_authenticationService.EncryptedRadiusPassword, out rp2)
                                                ? Encoding.UTF8.GetString(rp2)
                                                : null;
                    break;
                // No password box is shown here; the radius fields are filled so they can be
                // edited and sent with Update.
                case ScreenMode.LoggedIn:
                    DisplayName = ApplicationStrings.Login_DisplayName_LoggedIn;
                    IsUpdateVisible = true;
                    IsLogoutVisible = true;
                    DomainUserName = string.IsNullOrEmpty(_authenticationService.Domain)
                                         ? _authenticationService.DomainUserName
                                         : string.Format("{0}\\{1}", _authenticationService.Domain,
                                                         _authenticationService.DomainUserName);
                    RadiusUserName = _authenticationService.RadiusUserName;
                    byte[] rp;
                    VisibleRadiusPassword = StringEncryption.DecryptString(_authenticationService.EncryptedRadiusPassword, out rp)
                                                ? Encoding.UTF8.GetString(rp)
                                                : null;
                    break;
            }
        }
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
        }
        /// <summary>
        /// A PasswordBox's Password is not bindable in WPF, so the view forwards its text through
        /// this handler.
        /// </summary>
        public void DomainPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            VisibleDomainPassword = ((PasswordBox)sender).Password;
        }
        public void RadiusPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            VisibleRadiusPassword = ((PasswordBox)sender).Password;
        }
        /// <summary>
        /// A null password or one shorter than 8 characters is red. A password that is all one
        /// case, letters only, or letters and digits only is orange, and anything else is green.
        /// For example, "Passw0rd" is orange because it has only letters and digits, "12345678" is
        /// orange because it equals its lower-case form, and "Passw0rd!" is green.
        /// </summary>
        private SolidColorBrush GetPassBoxColor(string pass)
        {
            if (pass == null) return Brushes.Red;
            if (pass.Length < 8) return Brushes.Red;
            return (pass.ToLower() == pass || pass.ToUpper() == pass || pass.All(char.IsLetter) || pass.All(char.IsLetterOrDigit)) ? Brushes.Orange : Brushes.Green;
        }
        #endregion

        /// <summary>
        /// Passed to the constructor and read only in OnActivate.
        /// </summary>
        public enum ScreenMode
        {
            Login,
            Locked,
            LoggedIn
        }
    }
}
