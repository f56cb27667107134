/*
 * Code-behind with no logic; the constructor just loads the control's XAML-declared elements
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class VoltageDipOrSwellThreePhaseView : UserControl
    {
        public VoltageDipOrSwellThreePhaseView()
        {
            InitializeComponent();
        }
    }
}
