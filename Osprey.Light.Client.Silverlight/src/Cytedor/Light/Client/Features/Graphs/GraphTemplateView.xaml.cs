/*
 * Code-behind for the graph template view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphTemplateView : UserControl
    {
        public GraphTemplateView()
        {
            InitializeComponent();
        }
    }
}
