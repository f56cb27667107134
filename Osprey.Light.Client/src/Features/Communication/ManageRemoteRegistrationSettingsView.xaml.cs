/*
 * WPF user control code-behind. Its constructor has one step, which loads the XAML-defined layout
 * and named elements into the control.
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
