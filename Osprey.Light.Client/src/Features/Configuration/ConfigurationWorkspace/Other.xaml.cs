using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class Other : UserControl
    {
        public Other()
        {
            // Loads PmuName, PmuStationName and WaveformSubSampleRate (with its
            // SubSampleRateDescription), whose names must match the bound view-model members.
            InitializeComponent();
        }
    }
}
