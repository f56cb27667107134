/*
 * Code-behind for the VectoGraph relays configuration view; its constructor only loads the XAML
 * markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphRelaysConfiguration : UserControl
    {
        public VectoGraphRelaysConfiguration()
        {
            InitializeComponent();
        }
    }
}
