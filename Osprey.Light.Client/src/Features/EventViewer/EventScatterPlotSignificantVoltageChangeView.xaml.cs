/*
 * A WPF user control whose constructor only loads the elements declared in its XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventScatterPlotSignificantVoltageChangeView : UserControl
    {
        public EventScatterPlotSignificantVoltageChangeView()
        {
            InitializeComponent();
        }
    }
}
