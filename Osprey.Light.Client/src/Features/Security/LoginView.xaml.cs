using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Net.NetworkInformation;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Security
{
  /// <summary>
  /// Code behind for the login view
  /// </summary>
  /// <remarks>
  /// This sits between the view and the view model and passes the password fields
  /// to the view model, which prevents you from needing to implement double bind
  /// or custom behaviors.
  /// </remarks>
  public partial class LoginView : UserControl
  {
    #region Constructor

    /// <summary>
    /// Instantiates the login view
    /// </summary>
    public LoginView()
    {
      InitializeComponent();
    }

        #endregion

        #region Private properties

        /// <summary>
        /// Null until a LoginViewModel is set as the DataContext; the handlers below do not check,
        /// so a password change before binding would throw.
        /// </summary>
        private LoginViewModel ViewModel
        {
            get { return DataContext as LoginViewModel; }
        }

        #endregion

        #region Event handlers

    /// <summary>
    /// Triggered when the user types a new password
    /// </summary>
    private void DomainPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
      // PasswordBox.Password cannot be data-bound in WPF, so each change is pushed to the view
      // model from here.
      ViewModel.DomainPasswordBox_PasswordChanged(sender, e);
    }

    /// <summary>
    /// Wired to the unnamed passcode box in the XAML; its value goes to the view model's radius
    /// password handler.
    /// </summary>
    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
      ViewModel.RadiusPasswordBox_PasswordChanged(sender, e);
    }

        #endregion

    }
}
