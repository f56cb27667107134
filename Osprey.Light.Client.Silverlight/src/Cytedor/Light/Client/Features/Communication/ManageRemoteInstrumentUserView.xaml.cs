namespace Osprey.Light.Client.Features.Communication
{
  using System.Windows.Controls;


  public partial class ManageRemoteInstrumentUserView
  {
    /// <summary>
    /// Code-behind loads the XAML and passes the password on; behaviour lives in the view model.
    /// </summary>
    public ManageRemoteInstrumentUserView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// PasswordBox.Password cannot be bound in WPF, so each change is passed to the view model.
    /// </summary>
    private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
    {
      ((ManageRemoteInstrumentUserViewModel)DataContext).Password = ((PasswordBox)sender).Password;
    }
  }
}
