/*
 * Code-behind for the ProvoGraph meter point configuration view; its constructor only loads the
 * paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.ProvoGraphConfiguration
{
    public partial class ProvoGraphMeterPointConfiguration : UserControl
    {
        public ProvoGraphMeterPointConfiguration()
        {
            InitializeComponent();
        }
    }
}
