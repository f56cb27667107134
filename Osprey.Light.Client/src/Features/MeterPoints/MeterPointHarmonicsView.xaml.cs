using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointHarmonicsView : UserControl
    {
        public MeterPointHarmonicsView()
        {
            // Loads the XAML: the source and quantity choices above the four channels' chart.
            this.InitializeComponent();
        }
    }
}
