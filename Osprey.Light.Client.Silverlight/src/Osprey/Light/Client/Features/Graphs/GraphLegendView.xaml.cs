/*
 * Code-behind for the graph legend view: the constructor loads the view's markup, and whenever an
 * element wired to the Loaded handler loads, it is handed the view's own DataContext, so it binds
 * to the same view model as the view.
 */
namespace Osprey.Light.Client.Features.Graphs
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Telerik.Windows.Controls;

    public partial class GraphLegendView
    {
        public GraphLegendView()
        {
            InitializeComponent();
        }

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).DataContext = DataContext;
        }
    }
}
