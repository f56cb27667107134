/*
 * Code-behind for the configuration wrapper view; its constructor only loads the XAML-defined
 * component tree.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWrapperView : UserControl
    {
        public ConfigurationWrapperView()
        {
            InitializeComponent();
        }
    }
}
