/*
 * WPF user control whose constructor only loads its layout defined in XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs;

public partial class GraphTrendsView : UserControl
{
    public GraphTrendsView()
    {
        InitializeComponent();
    }
}
