/*
 * WPF user control with no logic; InitializeComponent in the constructor loads its XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class Trends : UserControl
    {
        public Trends()
        {
            InitializeComponent();
        }
    }
}
