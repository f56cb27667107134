/*
 * Code-behind for the truncated-results view; it only initializes its XAML components.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphResultsTruncatedView : UserControl
    {
        public GraphResultsTruncatedView()
        {
            InitializeComponent();
        }
    }
}
