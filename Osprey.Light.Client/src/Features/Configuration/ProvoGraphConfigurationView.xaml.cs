/*
 * Code-behind for a WPF user control whose content comes from its XAML markup.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ProvoGraphConfigurationView.xaml
    /// </summary>
    public partial class ProvoGraphConfigurationView : UserControl
    {
        public ProvoGraphConfigurationView()
        {
            // Loads the XAML content; named elements are null until this call runs.
            InitializeComponent();
        }
    }
}
