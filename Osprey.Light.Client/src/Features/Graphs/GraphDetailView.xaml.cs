/*
 * A WPF user control whose Loaded handler gives its own DataContext to whichever element raised
 * the event.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphDetailView : UserControl
    {
        public GraphDetailView()
        {
            InitializeComponent();
        }

        void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            // A sender that isn't a FrameworkElement becomes null here and is left unchanged.
            var fw = sender as FrameworkElement;

            if (fw != null)
                fw.DataContext = DataContext;
        }
    }
}
