/*
 * WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventViewerView : UserControl
    {
        public EventViewerView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
