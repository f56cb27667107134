/*
 * Code-behind for a WPF user control whose constructor does nothing beyond calling
 * InitializeComponent to load its XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Interaction logic for VectoGraphConfigurationView.xaml
    /// </summary>
    public partial class VectoGraphConfigurationView : UserControl
    {
        public VectoGraphConfigurationView()
        {
            InitializeComponent();
        }
    }
}
