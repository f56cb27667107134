/*
 * Code-behind for a view that builds its XAML content and, when an element wired to the load
 * handler loads, gives that element the view's own DataContext.
 */
namespace Osprey.Light.Client.Features.Graphs
{
    using System.Windows;

    public partial class GraphDetailView
    {
        #region Constructors and Destructors

        public GraphDetailView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            var frameworkElement = sender as FrameworkElement;

            if (frameworkElement != null)
            {
                // The value is copied once at load, so a later change to the view's DataContext
                // does not reach the element.
                frameworkElement.DataContext = this.DataContext;
            }
        }

        #endregion
    }
}
