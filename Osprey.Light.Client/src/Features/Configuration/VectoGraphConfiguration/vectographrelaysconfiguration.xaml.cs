/*
 * XAML view code-behind; InitializeComponent in the constructor creates the elements declared in
 * markup.
 */
namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphRelaysConfiguration
    {
        public VectoGraphRelaysConfiguration()
        {
            InitializeComponent();
        }
    }
}
