/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class BlockVoltageDistortionView : UserControl
    {
        public BlockVoltageDistortionView()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
