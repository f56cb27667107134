/*
 * Code-behind whose constructor only loads the view's paired XAML markup.
 */
using System.CodeDom.Compiler;


namespace Osprey.Light.Client.Features.EventViewer;

public partial class EventScatterPlotVthdExceedanceView
{
    public EventScatterPlotVthdExceedanceView()
    {
        InitializeComponent();
    }
}
