/*
 * Constructing the view instantiates the content declared in its paired XAML markup, and nothing
 * else happens here.
 */
using System.CodeDom.Compiler;


namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventScatterPlotVunbalanceExceedanceView.xaml
/// </summary>
public partial class EventScatterPlotVunbalanceExceedanceView
{
    public EventScatterPlotVunbalanceExceedanceView()
    {
        InitializeComponent();
    }
}
