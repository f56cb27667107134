/*
 * Code-behind for the event selector view: once the control has loaded, it gives keyboard focus to
 * MeterPoints.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventSelectorView : UserControl
    {
        public EventSelectorView()
        {
            InitializeComponent();
            // Focus is set on Loaded, not in the constructor, because an element cannot take focus
            // before it is in the visual tree.
            Loaded += EventSelectorView_Loaded;
        }

        private void EventSelectorView_Loaded(object sender, RoutedEventArgs e)
        {
            MeterPoints.Focus();
        }
    }
}
