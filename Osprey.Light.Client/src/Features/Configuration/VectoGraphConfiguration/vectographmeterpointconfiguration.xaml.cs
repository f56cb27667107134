/*
 * Pairs with XAML markup; constructing the view calls InitializeComponent to load that markup.
 */
namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphMeterPointConfiguration
    {
        public VectoGraphMeterPointConfiguration()
        {
            InitializeComponent();
        }
    }
}
