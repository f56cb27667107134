/*
 * Password entry control that forwards each PasswordBox change to the WritePasswordViewModel set
 * as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Shell
{
    public partial class WritePasswordView : UserControl
    {
        public WritePasswordView()
        {
            InitializeComponent();
        }

        WritePasswordViewModel ViewModel
        {
            // Yields null when the DataContext is unset or of another type.
            get { return this.DataContext as WritePasswordViewModel; }
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.PasswordBox_PasswordChanged(sender, e);
        }
    }
}
