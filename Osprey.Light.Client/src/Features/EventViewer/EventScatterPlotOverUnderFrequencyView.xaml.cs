/*
 * WPF user control code-behind with no logic beyond building its XAML layout at construction.
 */
using System.Windows.Controls; 

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventScatterPlotOverUnderFrequencyView : UserControl
    {
        public EventScatterPlotOverUnderFrequencyView()
        {
            InitializeComponent();
        }
    }
}
