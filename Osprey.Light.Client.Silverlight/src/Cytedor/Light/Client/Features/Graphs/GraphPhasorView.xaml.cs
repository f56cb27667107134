/*
 * Code-behind for the phasor graph view; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphPhasorView : UserControl
    {
        public GraphPhasorView()
        {
            InitializeComponent();
        }
    }
}
