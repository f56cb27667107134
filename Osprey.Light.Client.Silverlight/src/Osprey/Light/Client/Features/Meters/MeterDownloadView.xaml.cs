using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class MeterDownloadView : UserControl
    {
        public MeterDownloadView()
        {
            InitializeComponent();
        }

        private void UcScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Both harmonics panels track the visible width of the scroll viewer less a 13 pixel
            // margin; a 500 pixel viewport gives 487. The viewer publishes ViewportWidth after
            // layout and then raises ScrollChanged; until then (the inner lists' ScrollChanged
            // bubbles here too) it is 0, and a negative Width is refused.
            if (UcScrollViewer.ViewportWidth < 13) return;
            MeterPointAHarmonics.Width = UcScrollViewer.ViewportWidth - 13;
            MeterPointBHarmonics.Width = UcScrollViewer.ViewportWidth - 13;
        }
    }
}
