/*
 * Lets the user pick how a meter is registered: by account code, stand-alone, or through an
 * enterprise fleet server. When Caliburn.Micro initializes the screen, it asks the meter service
 * for the current registration status and preselects the matching mode. If the meter is already
 * registered, it asks the user to confirm before going on. Every field setter raises CanSave,
 * which Caliburn.Micro uses to enable Save; IsEmptyPassword only comes into play after that
 * confirmation. Save and Cancel both close the screen, and only Save sets IsSuccess.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Common.Framework;
using Osprey.Common.DataContracts.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Communication
{
	public class ManageRemoteRegistrationSettingsViewModel : Screen
	{
		/// <summary>
		/// The meter being edited: its Id goes to the registration service call, and its
		/// SerialNumber fills the title and the confirm message.
		/// </summary>
		private Meter _meter;
		private IBusyWatcher _busyWatcher;
		private string _busyMessage;

		private bool _isAccount;
		private bool _isStandAlone;
		private bool _isEnterprise;
		private string _accountCode;
		private string _accountPassword;
		private string _standAlonePassword;
		private string _fleetServer;
		private string _ospreyProServer;
		private string _fleetPassword;
		/// <summary>
		/// Set only when the user confirms an existing registration; until then IsEmptyPassword
		/// always returns false.
		/// </summary>
		private bool _alreadyRegistered;

		public ManageRemoteRegistrationSettingsViewModel(Meter meter)
		{
			_meter = meter;
			BusyWatcher = IoC.Get<IBusyWatcher>();

			DisplayName = string.Format(ApplicationStrings.ManageRemoteRegistrationSettings_Title, _meter.SerialNumber);
		}

		/// <summary>
		/// Each editable property below assigns and notifies only when the value really changes. It
		/// also raises CanSave, so the Save button's enabled state is refreshed.
		/// </summary>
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
		/// Reports a missing password for the selected mode, but only once an existing registration
		/// has been confirmed; for example, StandAlone with a null StandAlonePassword gives true.
		/// Its change notice is raised from the confirm callback in OnInitialize, not by the field
		/// setters.
		/// </summary>
		public bool IsEmptyPassword
		{
			get
			{
				if (_alreadyRegistered)
				{
					if (IsStandAlone && string.IsNullOrEmpty(StandAlonePassword))
					{
						return true;
					}

					if (IsAccount && string.IsNullOrEmpty(AccountPassword))
					{
						return true;
					}

					// Enterprise mode needs both the fleet server and the fleet password.
					if (IsEnterprise && (string.IsNullOrEmpty(FleetServer) || string.IsNullOrEmpty(FleetPassword)))
					{
						return true;
					}
				}

				return false;
			}
		}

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
		/// Guards Save through Caliburn.Micro's Can-prefix convention. Modes are tested in the
		/// order Account, StandAlone, Enterprise, so Account wins if several flags are set. Account
		/// needs a non-empty AccountCode, StandAlone needs nothing, and Enterprise needs a
		/// FleetServer; with no mode set the result is false. Passwords play no part here.
		/// </summary>
		public bool CanSave
		{
			get
			{
				if (IsAccount)
				{
					if (!string.IsNullOrEmpty(AccountCode))
					{
						return true;
					}
					else
					{
						return false;
					}
				}

				if (IsStandAlone)
				{
					return true;
				}

				if (IsEnterprise)
				{
					if (!string.IsNullOrEmpty(FleetServer))
					{
						return true;
					}
					else
					{
						return false;
					}
				}

				return false;
			}
		}

		public bool IsSuccess
		{
			get;
			set;
		}

		/// <summary>
		/// Only records success and closes the screen; whoever opened it can read IsSuccess and the
		/// entered fields afterwards.
		/// </summary>
		public void Save()
		{
			IsSuccess = true;

			TryClose();
		}

		public void Cancel()
		{
			TryClose();
		}

		/// <summary>
		/// Runs when Caliburn.Micro first initializes the screen. It shows the read message, adds
		/// one busy watch and asks the meter service for the registration status asynchronously.
		/// </summary>
		protected override void OnInitialize()
		{
			BusyMessage = ApplicationStrings.ManageRemoteRegistrationSettings_Read_BusyMessage;
			BusyWatcher.AddWatch();

			new WebServiceResult<MeterServiceClient,
													 GetRegistrationStatusCompletedEventArgs>(
												 s => s.GetRegistrationStatusAsync(_meter.Id)).BeginExecute(
													  e =>
													  {
														  // Removed before the result check, so the busy state
														  // clears even when the call failed.
														  BusyWatcher.RemoveWatch();
														  if (ErrorHelper.EnsureExecuteOK(e))
														  {
															  RegistrationStatus status = e.Result;
															  switch (status)
															  {
																  // An unregistered meter defaults to StandAlone with
																  // no prompt.
																  case RegistrationStatus.NotRegistered:
																		IsStandAlone = true;
																	  break;
																  case RegistrationStatus.Account:
																  case RegistrationStatus.StandAlone:
																  case RegistrationStatus.Enterprise:
																  // A OspreyPro status clears all three radio flags,
																  // so statusStr stays empty and CanSave is false
																  // until the user picks a mode.
																  case RegistrationStatus.OspreyPro:
																	  // At most one flag becomes true, and each changed
																	  // setter raises CanSave.
																	  IsAccount = status == RegistrationStatus.Account;
																	  IsStandAlone = status == RegistrationStatus.StandAlone;
																	  IsEnterprise = status == RegistrationStatus.Enterprise;

																	  string statusStr = string.Empty;

																	  if (IsAccount)
																	  {
																		  statusStr = ApplicationStrings.ManageRemoteRegistrationSettings_Account_RadioButton_Content;
																	  }
																	  else if (IsStandAlone)
																	  {
																		  statusStr = ApplicationStrings.ManageRemoteRegistrationSettings_StandAlone_RadioButton_Content;
																	  }
																	  else if (IsEnterprise)
																	  {
																		  statusStr = ApplicationStrings.ManageRemoteRegistrationSettings_Enterprise_RadioButton_Content;
																	  }
					
																	  // Confirming sets _alreadyRegistered so
																	  // IsEmptyPassword starts checking passwords;
																	  // declining closes the screen through Cancel.
																	  TelerikWindowManager.Confirm(ApplicationStrings.Confirm,
																								 string.Format(ApplicationStrings.ManageRemoteRegistrationSettings_AlreadyRegistered_Confirm_Message, _meter.SerialNumber, statusStr),
																	() =>
																	{
																		_alreadyRegistered = true;
																		
																		NotifyOfPropertyChange(() => IsEmptyPassword);
																	},
																	() => Cancel());
																	  break;
															  }
														  }
													  });			
		}
	}
}
