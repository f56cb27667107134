/*
 * WPF user control with no logic of its own beyond loading XAML.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using System.Windows.Controls;

    public partial class FastTransientView : UserControl
    {
        public FastTransientView()
        {
            this.InitializeComponent();
        }
    }
}
