/*
 * Dialog screen that asks for the write password and compares it with the expected one passed in
 * at construction. Ok sets IsSuccess and closes on a match; otherwise an error confirmation is
 * shown whose second action cancels the dialog, so callers read IsSuccess after it closes.
 */
using System.ComponentModel.Composition;
using System.Windows.Input;
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Shell
{
    public class WritePasswordViewModel : Screen
    {
       
        private string _correctPassword;
        private string _password;

        public WritePasswordViewModel(string correctPassword)
		{
			_correctPassword = correctPassword;

            DisplayName = ApplicationStrings.WritePasswordView_DisplayName;
		}

        #region Public Properties

        public bool IsSuccess { get; set; }

        public string Password
		{
			get { return _password; }
			set
			{
			    if (_password == value) return;
				
                _password = value;

			    NotifyOfPropertyChange(() => Password);
			    // CanOk is derived from the password, so the OK button's enabled state is
			    // refreshed with each change.
			    NotifyOfPropertyChange(() => CanOk);
			}
		}

		public bool CanOk
		{
            get { return !string.IsNullOrEmpty(Password); }   
		}

		#endregion

		#region Public Methods

		// On press of enter key
		public void PerformOk(KeyEventArgs keyArgs) 
		{
			// Enter submits only when a password has been typed, the same rule as the OK button.
			if (keyArgs.Key == Key.Enter && CanOk)
				Ok();
		}

		public void Ok()
		{
            // The check is an exact, case-sensitive string comparison.
            if (Password == _correctPassword)
            {
                IsSuccess = true;
                TryClose();
            }
            else
                TelerikWindowManager.Confirm(ApplicationStrings.Error, ApplicationStrings.WritePasswordView_InvalidPassword,
                                           () => { }, () => Cancel());
		}

		public void Cancel()
		{
			TryClose();
		}
        #endregion
    }
}
