/*
 * Forwards password changes from two password boxes to the view model held in DataContext, passing
 * the original sender and event arguments unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using Osprey.Light.Client.Features.Communication;


namespace Osprey.Light.Client.Features.Communication
{
    public partial class ManageRemoteFleetSettingsView : UserControl
    {

        public ManageRemoteFleetSettingsView()
        {
            // Loads the XAML markup, which attaches the PasswordChanged handlers below.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        private ManageRemoteFleetSettingsViewModel ViewModel => DataContext as ManageRemoteFleetSettingsViewModel;

        private void RadiusPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The view model is looked up again on each event, so a later change of DataContext is
            // picked up.
            this.ViewModel.RadiusPassworBox_PasswordChanged(sender, e);
        }


        private void FleetPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.ViewModel.FleetPasswordBox_PasswordChanged(sender, e);
        }


    }
}
