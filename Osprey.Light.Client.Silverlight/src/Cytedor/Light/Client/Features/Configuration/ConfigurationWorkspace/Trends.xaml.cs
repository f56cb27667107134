/*
 * Code-behind that builds the Trends view from its XAML markup.
 */
namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class Trends
    {
        public Trends()
        {
            this.InitializeComponent();
        }
    }
}
