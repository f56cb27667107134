/*
 * Code-behind that builds the MeterPoint view from its XAML markup.
 */
namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class MeterPoint
    {
        public MeterPoint()
        {
            this.InitializeComponent();
        }
    }
}
