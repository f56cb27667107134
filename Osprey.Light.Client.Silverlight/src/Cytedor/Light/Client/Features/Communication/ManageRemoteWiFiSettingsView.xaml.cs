/*
 * Code-behind that only builds the Wi-Fi settings view's XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public partial class ManageRemoteWiFiSettingsView : UserControl
    {
        public ManageRemoteWiFiSettingsView()
        {
            InitializeComponent();
        }
    }
}
