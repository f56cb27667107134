/*
 * Code-behind for the download-all view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class MeterDownloadAllView : UserControl
    {
        public MeterDownloadAllView()
        {
            InitializeComponent();
        }
    }
}
