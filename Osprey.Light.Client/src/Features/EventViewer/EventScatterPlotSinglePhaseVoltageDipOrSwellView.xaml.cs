/*
 * Code-behind with no logic: constructing this WPF control only builds the content declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventScatterPlotSinglePhaseVoltageDipOrSwellView : UserControl
    {
        public EventScatterPlotSinglePhaseVoltageDipOrSwellView()
        {
            InitializeComponent();
        }
    }
}
