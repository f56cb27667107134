/*
 * Code-behind for a WPF user control; construction only loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventScatterPlotCurrentExceedanceView : UserControl
    {
        public EventScatterPlotCurrentExceedanceView()
        {
            InitializeComponent();
        }
    }
}
