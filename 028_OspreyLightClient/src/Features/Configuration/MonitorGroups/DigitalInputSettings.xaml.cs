namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using System.Windows.Controls;

    public partial class DigitalInputSettings : UserControl
    {
        public DigitalInputSettings()
        {
            // The XAML holds only an empty Grid, so this control shows nothing.
            this.InitializeComponent();
        }
    }
}
