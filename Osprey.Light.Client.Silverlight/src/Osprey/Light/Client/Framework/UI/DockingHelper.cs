/*
 * Widens the enclosing RadSplitContainer to fit a grid. It first sums the ActualWidth of the
 * grid's visible columns, and stops without resizing if any visible column is already at its
 * MaxWidth. The final width is the widest of a named selector pane, the grid itself, or that
 * column sum, plus padding when the control sits inside a RadTabControl.
 */
using Telerik.Windows.Controls;
using System.Windows;
using System.Linq;

namespace Osprey.Light.Client.Framework.UI
{
    using System.Windows.Controls;

    public static class DockingHelper
    {
        public static void ResizeSelectors(UserControl control, RadGridView grid)
        {
            double x = 0;
            foreach (var column in grid.Columns)
            {
                if (column.IsVisible)
                {
                    if (column.ActualWidth == column.MaxWidth)
                    {
                        // Cannot resize
                        return;
                    }

                    x += column.ActualWidth;
                }
            }
            int borderPadding = 0;
            if (control.GetVisualParent<RadTabControl>() != null)
            {
                // Add extra space for drop shadow
                borderPadding = 8;
            }
            RadSplitContainer splitContainer = null;
            // If the control has no RadSplitContainer ancestor, nothing is resized.
            if (control.GetVisualParent<RadSplitContainer>() != null)
                splitContainer = control.GetVisualParent<RadSplitContainer>();
            if (splitContainer != null)
            {
                // The pane wins if it is wider than the column sum, then the grid, then the sum.
                // For example, columns of 100 and 150 give 250; a 300-wide pane inside a tab
                // control sets the width to 300 + 8 = 308.
                var tabItem = splitContainer.ChildrenOfType<ContentControl>().ToList().FirstOrDefault(c => c.Name == "SelectorPaneControls");
                if (tabItem != null && tabItem.ActualWidth > x)
                {
                    splitContainer.Width = tabItem.ActualWidth + borderPadding;
                }
                else if (grid.ActualWidth > x)
                {
                    splitContainer.Width = grid.ActualWidth + borderPadding;
                }
                else
                    splitContainer.Width = x + borderPadding;
            }

        }

    }
}
