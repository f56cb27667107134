/*
 * WPF user control code-behind; its constructor does nothing but load the visual tree declared in
 * XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View : UserControl
    {
        public EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View()
        {
            InitializeComponent();
        }
    }
}
