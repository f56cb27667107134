/*
 * The constructor loads this view's XAML-defined layout by calling the generated
 * InitializeComponent.
 */
namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphMonitorsConfiguration
    {
        public VectoGraphMonitorsConfiguration()
        {
            InitializeComponent();
        }
    }
}
