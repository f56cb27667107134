/*
 * Code-behind for the VectoGraph harmonics configuration view; its constructor only loads the
 * paired XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphHarmonicsConfiguration : UserControl
    {
        public VectoGraphHarmonicsConfiguration()
        {
            InitializeComponent();
        }
    }
}
