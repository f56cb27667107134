/*
 * Code-behind that adds nothing beyond loading the view's paired XAML markup when it is
 * constructed.
 */
using System.CodeDom.Compiler;


namespace Osprey.Light.Client.Features.EventViewer;

public partial class EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View
{
    public EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View()
    {
        InitializeComponent();
    }
}
