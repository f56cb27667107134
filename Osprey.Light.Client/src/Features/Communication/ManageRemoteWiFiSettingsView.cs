/*
 * WPF user control code-behind whose constructor only loads the control's markup-defined content.
 */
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
