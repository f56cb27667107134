/*
 * Code-behind for the graph view; its constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphView : UserControl
    {
        public GraphView()
        {
            InitializeComponent();
        }
    }
}
