/*
 * An items control whose item containers take over the Grid.Row and Grid.Column bindings set on
 * the item template's root, so that items can be placed in a Grid used as the items panel.
 */
namespace Osprey.Light.Client.Features.Graphs
{
    using System.Windows;
    using System.Windows.Controls;

    public class GridAwareItemsControl : ItemsControl
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            var result = (ContentPresenter)base.GetContainerForItemOverride();
            if (this.ItemTemplate == null)
            {
                return result;
            }

            // A separate copy of the template is built only to read its bindings; it is never
            // shown.
            var content = (FrameworkElement)this.ItemTemplate.LoadContent();
            var rowBinding = content.GetBindingExpression(Grid.RowProperty);
            var colBinding = content.GetBindingExpression(Grid.ColumnProperty);

            if (rowBinding != null)
            {
                // Grid reads attached properties from its direct child, the container, not from
                // the template root inside it.
                result.SetBinding(Grid.RowProperty, rowBinding.ParentBinding);
            }

            if (colBinding != null)
            {
                result.SetBinding(Grid.ColumnProperty, colBinding.ParentBinding);
            }

            return result;
        }
    }
}
