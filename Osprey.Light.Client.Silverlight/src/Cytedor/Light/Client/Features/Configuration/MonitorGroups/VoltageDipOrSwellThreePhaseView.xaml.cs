/*
 * Code-behind that builds the three-phase voltage dip or swell view from XAML.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class VoltageDipOrSwellThreePhaseView
    {
        public VoltageDipOrSwellThreePhaseView()
        {
            this.InitializeComponent();
        }
    }
}
