/*
 * WPF user control whose constructor only loads its XAML-declared content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class Monitors : UserControl
    {
        public Monitors()
        {
            InitializeComponent();
        }
    }
}
