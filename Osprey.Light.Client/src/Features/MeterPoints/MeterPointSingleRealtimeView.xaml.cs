/*
 * Code-behind for the single realtime view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints {
    public partial class MeterPointSingleRealtimeView : UserControl {
        public MeterPointSingleRealtimeView() {
            this.InitializeComponent();
        }
    }
}
