/*
 * Code-behind for the telemetry viewer view that only loads its markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.TelemetryViewer
{
    public partial class TelemetryViewerView : UserControl
    {
        public TelemetryViewerView()
        {
            InitializeComponent();
        }
    }
}
