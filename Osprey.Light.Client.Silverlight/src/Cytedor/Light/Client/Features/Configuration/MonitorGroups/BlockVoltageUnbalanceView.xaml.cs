/*
 * Code-behind for the unbalance setup view, whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class BlockVoltageUnbalanceView : UserControl
    {
        public BlockVoltageUnbalanceView()
        {
            InitializeComponent();
        }
    }
}
