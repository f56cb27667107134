/*
 * Partial XAML view class; its constructor builds the markup-declared elements by calling
 * InitializeComponent.
 */
namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphHarmonicsConfiguration
    {
        public VectoGraphHarmonicsConfiguration()
        {
            InitializeComponent();
        }
    }
}
