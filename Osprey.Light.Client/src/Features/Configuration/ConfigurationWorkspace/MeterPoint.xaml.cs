/*
 * Code-behind with no logic; InitializeComponent in the constructor builds the control from its
 * XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class MeterPoint : UserControl
    {
        public MeterPoint()
        {
            InitializeComponent();
        }
	}
}
