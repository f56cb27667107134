/*
 * Code-behind for the VectoGraph meter point configuration view; its constructor only loads the
 * paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphMeterPointConfiguration : UserControl
    {
        public VectoGraphMeterPointConfiguration()
        {
            InitializeComponent();
        }
    }
}
