using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointHarmonicsView : UserControl
    {
        public MeterPointHarmonicsView()
        {
            // Loads the XAML, which declares only an empty LayoutRoot grid.
            this.InitializeComponent();
        }
    }
}
