namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using System.Windows.Controls;

    public partial class DigitalInputSettings : UserControl
    {
        public DigitalInputSettings()
        {
            // The input choice binds by {Binding} to the data context it inherits, the setup view
            // model of the view that holds this control (its names would not reach Caliburn).
            this.InitializeComponent();
        }
    }
}
