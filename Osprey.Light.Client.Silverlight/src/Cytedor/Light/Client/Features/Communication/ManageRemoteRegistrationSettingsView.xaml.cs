/*
 * Code-behind that only builds the registration settings view's XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public partial class ManageRemoteRegistrationSettingsView : UserControl
    {
        public ManageRemoteRegistrationSettingsView()
        {
            InitializeComponent();
        }
    }
}
