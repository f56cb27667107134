/*
 * A Silverlight user control whose constructor only builds its markup-declared content.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphTrendsView : UserControl
    {
        public GraphTrendsView()
        {
            InitializeComponent();
        }
    }
}
