/*
 * WPF user control code-behind whose constructor has one step: loading the layout defined in its
 * XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public partial class ManageRemoteModemSettingsView : UserControl
    {
        public ManageRemoteModemSettingsView()
        {
            InitializeComponent();
        }
    }
}
