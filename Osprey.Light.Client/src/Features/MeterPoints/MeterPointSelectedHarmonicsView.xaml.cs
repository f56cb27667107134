/*
 * Code-behind for the selected-harmonics view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints {
    public partial class MeterPointSelectedHarmonicsView : UserControl {
        public MeterPointSelectedHarmonicsView() {
            this.InitializeComponent();
        }
    }
}
