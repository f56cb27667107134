/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    /// <summary>
    /// Interaction logic for RelaySettings.xaml
    /// </summary>
    public partial class RelaySettings : UserControl
    {
        public RelaySettings()
        {
            // Without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
