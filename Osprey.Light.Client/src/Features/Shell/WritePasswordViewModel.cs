/*
 * Asks for the write password in a dialog, compares it with the password given at construction,
 * and records a match in IsSuccess before closing. The PasswordBox event feeds CheckedPassword,
 * which both enables Ok and is what Ok compares.
 */
namespace Osprey.Light.Client.Features.Shell
{
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Caliburn.Micro;
    using Osprey.Common;
    using Osprey.Common.Framework;
    using System.Net;
    using Assets.Resources;

    public class WritePasswordViewModel : Screen
    {
        private SecureString _correctPassword;
        private SecureString _password;

        public WritePasswordViewModel(SecureString correctPassword)
        {
            _correctPassword = correctPassword;

            DisplayName = ApplicationStrings.WritePasswordView_DisplayName;
        }

        public bool IsSuccess { get; set; }

        public SecureString CheckedPassword
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    NotifyOfPropertyChange(() => CheckedPassword);
                    NotifyOfPropertyChange(() => CanOk);
                }
            }
        }

        /// <summary>
        /// Enabled only when the entered password converts to a non-empty string.
        /// </summary>
        public bool CanOk
        {
            get
            {
                if (!string.IsNullOrEmpty(new NetworkCredential("", CheckedPassword).Password))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the box's SecurePassword on every change, since the value is taken from this
        /// event rather than from a binding.
        /// </summary>
        public void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            CheckedPassword = ((PasswordBox)sender).SecurePassword;
        }

        /// <summary>
        /// Enter submits only when CanOk holds; any other key does nothing.
        /// </summary>
        public void PerformOk(KeyEventArgs keyArgs)
        {
            if(keyArgs.Key == Key.Return && CanOk)
            {
                Ok();
            }
        }

        public void Ok()
        {
            // Both SecureStrings are converted to plain strings and compared as ordinary string
            // equality.
            if (new NetworkCredential("", CheckedPassword).Password == new NetworkCredential("", _correctPassword).Password)
            {
                IsSuccess = true;
                TryClose();
            }
            else
            {
                // On a mismatch, the first callback does nothing and leaves this dialog open for
                // another try. The second closes it through Cancel, with IsSuccess still false.
                TelerikWindowManager.Confirm(ApplicationStrings.Error, ApplicationStrings.WritePasswordView_InvalidPassword,
                    () => { },
                    () => { Cancel(); });
            }
        }

        public void Cancel()
        {
            TryClose();
        }
    }
}
