/*
 * Code-behind for a XAML view; constructing it loads the markup's elements through
 * InitializeComponent.
 */
namespace Osprey.Light.Client.Features.Configuration.ProvoGraphConfiguration
{
    public partial class ProvoGraphMeterPointConfiguration
    {
        public ProvoGraphMeterPointConfiguration()
        {
            InitializeComponent();
        }
    }
}
