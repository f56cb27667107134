/*
 * WPF user control whose visual content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class BlockVoltageUnbalanceView : UserControl
    {
        public BlockVoltageUnbalanceView()
        {
            // Builds the markup's element tree; nothing else happens during construction.
            InitializeComponent();
        }
    }
}
