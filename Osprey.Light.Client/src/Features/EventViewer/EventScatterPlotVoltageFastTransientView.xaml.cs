/*
 * Constructing this view builds its element tree from the paired XAML markup and does nothing
 * more.
 */
using System.CodeDom.Compiler;


namespace Osprey.Light.Client.Features.EventViewer;

/// <summary>
/// Interaction logic for EventScatterPlotVoltageFastTransientView.xaml
/// </summary>
public partial class EventScatterPlotVoltageFastTransientView
{
    public EventScatterPlotVoltageFastTransientView()
    {
        InitializeComponent();
    }
}
