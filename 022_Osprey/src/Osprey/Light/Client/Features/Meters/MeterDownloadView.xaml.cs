using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class MeterDownloadView : UserControl
    {
        public MeterDownloadView()
        {
            InitializeComponent();
        }

        private void Grid_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Both harmonics panels track the visible width of the scroll viewer less a 13 pixel
            // margin; a 500 pixel viewport gives 487.
            MeterPointAHarmonics.Width = UcScrollViewer.ViewportWidth - 13;
            MeterPointBHarmonics.Width = UcScrollViewer.ViewportWidth - 13;
        }
    }
}
