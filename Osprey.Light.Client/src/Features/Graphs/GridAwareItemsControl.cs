/*
 * Copies the Grid.Row and Grid.Column bindings from the root of ItemTemplate onto each item's
 * container, because a Grid panel reads these attached properties only from its direct children,
 * which are the containers and not the template content.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Markup; 
namespace Osprey.Light.Client.Features.Graphs
{
    public class GridAwareItemsControl : ItemsControl
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            var container = (ContentPresenter)base.GetContainerForItemOverride();
            if (ItemTemplate == null)
                return container; // container not initialized

            // This loaded copy is only read for its bindings and is never shown; a template root
            // that is not a FrameworkElement makes the cast throw.
            var fe = (FrameworkElement)ItemTemplate.LoadContent();

            BindingExpression rowbe = fe.GetBindingExpression(Grid.RowProperty);
            if (rowbe != null)
                container.SetBinding(Grid.RowProperty, rowbe.ParentBinding);

            BindingExpression colbe = fe.GetBindingExpression(Grid.ColumnProperty);
            if (colbe != null)
                container.SetBinding(Grid.ColumnProperty, colbe.ParentBinding);

            return container;
        }
    }
}
