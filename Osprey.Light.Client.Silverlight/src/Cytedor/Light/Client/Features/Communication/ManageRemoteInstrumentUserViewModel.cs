/*
 * View model for a dialog that collects a user name, password and access level, and a selection of
 * connected meters. The constructor reads the connected meters from the registry, preselects the
 * active meter if it is connected, and offers a fixed list of access levels. Every change to a
 * meter, the user name, the password or the chosen level re-evaluates CanSave, which gates the
 * Save action. Save and Cancel both close the window, and only Save sets IsSuccess, which lets
 * code holding this view model tell the two apart afterwards.
 */
namespace Osprey.Light.Client.Features.Communication
{
  using System.ComponentModel;
  using System.ComponentModel.DataAnnotations;
  using System.Linq;
  using System.Windows.Controls;
  using Assets.Resources;
  using Caliburn.Micro;
  using Features.Templates;
  using Framework;
  using Framework.UI;
  using MeterPoints;
  using Osprey.Common.DataContracts.Framework;
  using DataErrorInfo = Osprey.Light.Client.Framework.UI.DataErrorInfo;
  using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
  using PropertyChangedBase = Caliburn.Micro.PropertyChangedBase;


  public class ManageRemoteInstrumentUserViewModel : DataErrorInfo
  {
    private string _busyMessage;
    private string _userName;
    private string _password;
    private string _focusTriggerElement;
    private BindableCollection<OnlineMetersModel> _onlineMeters;
    private BindableCollection<InstrumentUserAccessLevel> _accessLevels;
    private InstrumentUserAccessLevel _selectedAccessLevel;
    /// <summary>
    /// Starts false and is set to true only by Save, so any other way of closing leaves it false.
    /// </summary>
    public bool IsSuccess { get; set; }


    public ManageRemoteInstrumentUserViewModel()
    {
      DisplayName = ApplicationStrings.ManageRemoteInstrumentUserView_Title;

      BusyWatcher = IoC.Get<IBusyWatcher>();
      // Must be assigned before OnlineMeters, because the OnlineMeters setter reads the active
      // meter from this registry.
      MeterPointRegistry = IoC.Get<MeterPointRegistry>();

      var collection = from m in MeterPointRegistry.Meters
                       where m.Connected
                       select new OnlineMetersModel
                                {
                                  Id = m.Id,
                                  SerialNumber = m.SerialNumber
                                };

      // Assigning through the property setter preselects the active meter, if it is connected,
      // before any handler is attached.
      OnlineMeters = new BindableCollection<OnlineMetersModel>(collection);

      // Handlers are attached after that default selection, so only later changes to a meter are
      // relayed to CanSave.
      foreach (var m in OnlineMeters)
      {
        m.PropertyChanged += Meter_PropertyChanged;
      }
      
      AccessLevels = new BindableCollection<InstrumentUserAccessLevel>();
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.ViewConfig, ApplicationStrings.ManageRemoteInstrumentUserView_Level_ViewConfig));
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.ViewData, ApplicationStrings.ManageRemoteInstrumentUserView_Level_ViewData));
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.ConfigChange, ApplicationStrings.ManageRemoteInstrumentUserView_Level_ConfigChange));
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.DeleteData, ApplicationStrings.ManageRemoteInstrumentUserView_Level_DeleteData));
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.ForceValues, ApplicationStrings.ManageRemoteInstrumentUserView_Level_ForceValues));
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.AuditLog, ApplicationStrings.ManageRemoteInstrumentUserView_Level_AuditLog));
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.FirmwareChange, ApplicationStrings.ManageRemoteInstrumentUserView_Level_FirmwareChange));
      AccessLevels.Add(new InstrumentUserAccessLevel(AuthorisationLevels.Admin, ApplicationStrings.ManageRemoteInstrumentUserView_Level_Admin));
      // Defaulting to the first level so that the null check in CanSave already passes when the
      // dialog opens.
      SelectedAccessLevel = AccessLevels[0];
    }

    #region Properties

    #region BusyMessage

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

    #endregion


    #region UserName

    [CustomValidation(typeof(ManageRemoteInstrumentUserViewModel), "ValidateUserName")]
    public string UserName
    {
      get { return _userName; }
      set
      {
        // The value is stored only when validation accepts it and it differs from the current one;
        // a rejected value leaves the previous user name in place.
        if (Validate(value, () => UserName) && _userName != value)
        {
          _userName = value;
          NotifyOfPropertyChange(() => CanSave);
        }
      }
    }
    #endregion

    #region Password

    [CustomValidation(typeof(ManageRemoteInstrumentUserViewModel), "ValidatePassword")]
    public string Password
    {
      get { return _password; }
      set
      {
        // Same rule as UserName: a password that fails the required check is not stored, so
        // CanSave still sees the old value.
        if (Validate(value, () => Password) && _password != value)
        {
          _password = value;
          NotifyOfPropertyChange(() => CanSave);
        }
      }
    }
    #endregion

    public IBusyWatcher BusyWatcher { get; set; }
    public MeterPointRegistry MeterPointRegistry { get; set; }

    public void HandleSelectAll(CheckBox selectAll)
    {
      // A null IsChecked (indeterminate) leaves every meter's selection unchanged.
      if (selectAll.IsChecked.HasValue)
      {
        foreach (var meter in OnlineMeters)
        {
          meter.IsSelected = selectAll.IsChecked.Value;
        }
      }
    }

    public void HandleCellClick()
    {
      // Looks for a meter that is not selected; if one exists, the header "select all" box in the
      // grid's first column is unchecked to match.
      var meterSelected = OnlineMeters.FirstOrDefault(i => i.IsSelected == false);
      if (meterSelected != null)
      {
        var view = (GetView() as Telerik.Windows.Controls.RadWindow).Content as ManageRemoteInstrumentUserView;
        (view.GrdMeters.Columns[0].Header as CheckBox).IsChecked = false;
      }
    }

    public bool CanSave
    {
      get
      {
        // Example: one meter selected and a user name entered, but an empty password, gives false.
        return OnlineMeters.Any(m => m.IsSelected) && !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password) && SelectedAccessLevel != null;
      }
    }

    #region FocusTriggerElement
    public string FocusTriggerElement
    {
      get { return _focusTriggerElement; }
      set
      {
        // There is no equality check, so setting the same element name again still raises a
        // notification; OnActivate relies on this each time the dialog is shown.
        _focusTriggerElement = value;
        NotifyOfPropertyChange(() => FocusTriggerElement);
      }
    }

    #endregion

    #region OnlineMeters
    public BindableCollection<OnlineMetersModel> OnlineMeters
    {
      get { return _onlineMeters; }
      set
      {
        _onlineMeters = value;
        NotifyOfPropertyChange(() => OnlineMeters);
        
        // select the meter already by default
        if (MeterPointRegistry.ActiveMeter.Connected)
        {
          // Single throws unless exactly one online meter has the active meter's Id.
          OnlineMeters.Single(m => m.Id == MeterPointRegistry.ActiveMeter.Id).IsSelected = true;
        }
      }
    }
    #endregion

    #region AccessLevels
    public BindableCollection<InstrumentUserAccessLevel> AccessLevels
    {
      get { return _accessLevels; }
      set
      {
        _accessLevels = value;
        NotifyOfPropertyChange(() => AccessLevels);
      }
    }

    public InstrumentUserAccessLevel SelectedAccessLevel
    {
      get { return _selectedAccessLevel; }
      set
      {
        // Notifies CanSave as well, because a null level disables Save.
        _selectedAccessLevel = value;
        NotifyOfPropertyChange(() => SelectedAccessLevel);
        NotifyOfPropertyChange(() => CanSave);
      }
    }
    #endregion

    #endregion

    #region Actions
    public void Save()
    {
      IsSuccess = true;
      TryClose();
    }

    public void Cancel()
    {
      TryClose();
    }
    #endregion

    /// <summary>
    /// Any property change on any online meter re-evaluates CanSave, since the selection of meters
    /// feeds into it.
    /// </summary>
    private void Meter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      NotifyOfPropertyChange(() => CanSave);
    }

    #region Validation Methods

    /// <summary>
    /// Invoked through the CustomValidation attribute on UserName; the context's object instance is
    /// cast back to this view model to run the required-value check on the member being validated.
    /// </summary>
    public static ValidationResult ValidateUserName(string value, ValidationContext context)
    {
      ValidationResult result = RunValidators
        (
        () => (context.ObjectInstance as ManageRemoteInstrumentUserViewModel).ValidateValueIsRequired(value, context.MemberName)
        );

      return result;
    }

    /// <summary>
    /// Same required-value check as ValidateUserName, applied to Password.
    /// </summary>
    public static ValidationResult ValidatePassword(string value, ValidationContext context)
    {
      ValidationResult result = RunValidators
        (
        () => (context.ObjectInstance as ManageRemoteInstrumentUserViewModel).ValidateValueIsRequired(value, context.MemberName)
        );
      return result;
    }
    #endregion

    protected override void OnActivate()
    {
      base.OnActivate();
      // Asks the view to focus the user name box each time the dialog is activated.
      FocusTriggerElement = "UserNameTextBox";
    }
  }

  /// <summary>
  /// Pairs an authorisation level with its display text for the access-level list.
  /// </summary>
  public class InstrumentUserAccessLevel : PropertyChangedBase
  {
    public InstrumentUserAccessLevel(AuthorisationLevels level, string text)
    {
      Level = level;
      Text = text;
    }

    public AuthorisationLevels Level { get; set; }
    public string Text { get; set; }
  }
}
