using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventChronologyView.xaml
/// </summary>
public partial class EventChronologyView : UserControl
{
    /// <summary>
    /// InitializeComponent loads the XAML and creates the EventTimeline field; it must run first.
    /// </summary>
    public EventChronologyView()
    {
        InitializeComponent();
    }
}
