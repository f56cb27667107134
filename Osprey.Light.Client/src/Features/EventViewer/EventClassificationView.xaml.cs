using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventClassificationView.xaml
/// </summary>
public partial class EventClassificationView : UserControl
{
    /// <summary>
    /// InitializeComponent creates the ScatterPlot field, which stays null until this call runs.
    /// </summary>
    public EventClassificationView()
    {
        InitializeComponent();
    }
}
