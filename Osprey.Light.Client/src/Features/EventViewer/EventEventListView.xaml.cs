using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventEventListView.xaml
/// </summary>
public partial class EventEventListView : UserControl
{
    /// <summary>
    /// InitializeComponent loads the XAML, creating the EventRadGridView field before any use.
    /// </summary>
    public EventEventListView()
    {
        InitializeComponent();
    }
}
