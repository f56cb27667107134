/*
 * A WPF user control whose content is defined in its paired XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileCycleOrBlockOneChartView : UserControl
    {
        public EventProfileCycleOrBlockOneChartView()
        {
            // Builds that XAML content; named elements are usable only afterwards.
            InitializeComponent();
        }
    }
}
