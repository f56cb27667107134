/*
 * Code-behind for the templates view that attaches handlers to the Templates grid once the XAML
 * has been built. The handlers wired in the constructor are all empty. Only
 * TemplatesGridView_Loaded does work: it passes the grid to DockingHelper.ResizeSelectors, which
 * widens the enclosing split container to fit the grid's columns.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Light.Client.Framework.UI;

namespace Osprey.Light.Client.Features.Templates
{
    /// <summary>
    /// Interaction logic for TemplatesView.xaml
    /// </summary>
    public partial class TemplatesView
    {
        public TemplatesView()
        {
            // InitializeComponent must run first because it creates the Templates element that the
            // handlers below attach to.
            InitializeComponent();

            Templates.ColumnWidthChanged += TemplatesGridView_ColumnWidthChanged;

            Templates.SizeChanged += TemplatesGridView_SizeChanged;

            Templates.PropertyChanged += TemplatesGridView_PropertyChanged;

            Templates.DataContextChanged += TemplatesGridView_DataContextChanged;
        }

        private void TemplatesGridView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void TemplatesGridView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void TemplatesGridView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void TemplatesGridView_ColumnWidthChanged(object sender, Telerik.Windows.Controls.ColumnWidthChangedEventArgs e)
        {
        }

        private void TemplatesGridView_DataLoaded(object sender, System.EventArgs e)
        {
        }

        private void TemplatesGridView_LayoutUpdated(object sender, System.EventArgs e)
        {
        }

        private void TemplatesGridView_Loaded(object sender, RoutedEventArgs e)
        {
            // The sender is cast to RadGridView, and ResizeSelectors reads that grid's column
            // widths to size the surrounding container.
            DockingHelper.ResizeSelectors(this, sender as Telerik.Windows.Controls.RadGridView);
        }
    }
}
