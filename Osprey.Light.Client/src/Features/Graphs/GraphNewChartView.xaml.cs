/*
 * WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphNewChartView : UserControl
    {
        public GraphNewChartView()
        {
            this.InitializeComponent();
        }
    }
}
