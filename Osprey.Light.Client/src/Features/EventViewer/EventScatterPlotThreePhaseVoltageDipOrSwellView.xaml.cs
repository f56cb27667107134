/*
 * Code-behind whose constructor does one thing: load the view's paired XAML layout.
 */
using System.CodeDom.Compiler;

namespace Osprey.Light.Client.Features.EventViewer;

public partial class EventScatterPlotThreePhaseVoltageDipOrSwellView
{
    public EventScatterPlotThreePhaseVoltageDipOrSwellView()
    {
        InitializeComponent();
    }
}
