/*
 * WPF user control; the constructor just builds its XAML layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs;

public partial class GraphView : UserControl
{
    public GraphView()
    {
        InitializeComponent();
    }
}
