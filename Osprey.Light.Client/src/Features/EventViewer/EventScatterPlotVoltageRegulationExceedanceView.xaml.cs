/*
 * The constructor creates the elements declared in the view's paired XAML file.
 */
using System.CodeDom.Compiler;


namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventScatterPlotVoltageRegulationExceedanceView.xaml
/// </summary>
public partial class EventScatterPlotVoltageRegulationExceedanceView
{
    public EventScatterPlotVoltageRegulationExceedanceView()
    {
        // Without this call the view renders empty.
        InitializeComponent();
    }
}
