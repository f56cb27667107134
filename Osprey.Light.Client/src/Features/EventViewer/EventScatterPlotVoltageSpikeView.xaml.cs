using System.CodeDom.Compiler;


namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventScatterPlotVoltageSpikeView.xaml
/// </summary>
public partial class EventScatterPlotVoltageSpikeView
{
    public EventScatterPlotVoltageSpikeView()
    {
        // The markup gives just an empty LayoutRoot grid. No chart exists until code adds one.
        InitializeComponent();
    }
}
