/*
 * Silverlight user control with no logic of its own; its content comes from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphNewChartView : UserControl
    {
        public GraphNewChartView()
        {
            // Loads the XAML markup into this instance, creating its child elements.
            this.InitializeComponent();
        }
    }
}
