/*
 * Code-behind for the event detail view; the constructor only calls InitializeComponent to load
 * the control's XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Osprey.Light.Client.Features.Graphs;


namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventDetailViewerView : UserControl
    {
        public EventDetailViewerView()
        {
            InitializeComponent();
        }
    }
}
