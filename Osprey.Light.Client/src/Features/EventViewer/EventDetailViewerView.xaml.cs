using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventDetailViewerView.xaml
/// </summary>
public partial class EventDetailViewerView : UserControl
{
    /// <summary>
    /// InitializeComponent creates the GraphDetailViewModel field, which stays null until this call
    /// runs.
    /// </summary>
    public EventDetailViewerView()
    {
        InitializeComponent();
    }
}
