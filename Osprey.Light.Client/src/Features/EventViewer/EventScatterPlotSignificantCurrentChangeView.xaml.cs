/*
 * No behaviour of its own; the constructor just builds this WPF control from its XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventScatterPlotSignificantCurrentChangeView : UserControl
    {
        public EventScatterPlotSignificantCurrentChangeView()
        {
            InitializeComponent();
        }
    }
}
