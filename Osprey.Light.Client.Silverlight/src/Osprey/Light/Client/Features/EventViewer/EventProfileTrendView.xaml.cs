/*
 * Silverlight user control code-behind; constructing it only loads the layout declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer {
    public partial class EventProfileTrendView : UserControl
    {
        
        public EventProfileTrendView()
        {
            // Without this call, the control's XAML-declared elements are never created.
            InitializeComponent();
        }
    }
}
