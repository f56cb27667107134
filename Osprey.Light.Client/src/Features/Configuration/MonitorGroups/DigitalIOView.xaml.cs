/*
 * WPF user control code-behind; the XAML markup defines everything it displays.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using System.Windows.Controls;

    public partial class DigitalIOView : UserControl
    {
        public DigitalIOView()
        {
            this.InitializeComponent();
        }
    }
}
