using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class Other : UserControl
    {
        public Other()
        {
            // Loads PmuName and PmuStationName, whose names must match the bound view-model
            // members.
            InitializeComponent();
        }
    }
}
