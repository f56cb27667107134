/*
 * Code-behind for the preferences view, which forwards the change events of its two password boxes
 * to the view model found in DataContext, so the view itself keeps no password state.
 */
using System.Windows;

namespace Osprey.Light.Client.Features.Preferences
{
    /// <summary>
    /// Interaction logic for PreferencesConfigView.xaml
    /// </summary>
    public partial class PreferencesConfigView
    {
        public PreferencesConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The as-cast yields null when DataContext is not a PreferencesConfigViewModel.
        /// </summary>
        private PreferencesConfigViewModel ViewModel => DataContext as PreferencesConfigViewModel;

        void UpdatedWritePasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdatedWritePasswordBox_PasswordChanged(sender, e);
        }

        void UpdatedFleetPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdatedFleetPasswordBox_PasswordChanged(sender, e);
        }
    }
}
