/*
 * Code-behind for a WPF user control whose only logic is loading its XAML layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointPowerPhasorsAndWavesView : UserControl
    {
        public MeterPointPowerPhasorsAndWavesView()
        {
            // Loads the paired XAML markup; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
