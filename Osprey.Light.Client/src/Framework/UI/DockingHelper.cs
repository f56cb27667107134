/*
 * Widens the split container that holds a grid view so the grid's visible columns fit, adding
 * padding when the view sits inside a tab control.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Osprey.Light.Client.Framework.UI
{
    public static class DockingHelper
    {
        public static void ResizeSelectors(UserControl control, RadGridView grid)
        {
            var columns = grid.Columns;
            var sum     = 0d;

            foreach (var col in columns)
            {
                if (col.IsVisible)
                {
                    // If any visible column has reached its maximum width, the method returns
                    // without resizing anything.
                    if (col.ActualWidth == col.MaxWidth) return;
                    sum += col.ActualWidth;
                }
            }

            var padding = 0;

            // Inside a tab control the width gets 8 extra units of padding.
            if (control.GetVisualParent<RadTabControl>() != null) // option view
                padding = 8;

            FrameworkElement parent = null;

            // Without a RadSplitContainer ancestor, nothing is resized.
            if (control.GetVisualParent<RadSplitContainer>() != null)
                parent = control.GetVisualParent<RadSplitContainer>();

            if (parent != null)
            {
                var passController =
                    parent.ChildrenOfType<ContentControl>().ToList().FirstOrDefault(c => c.Name == "SelectorPaneControls");
                // Candidates are tried in order: the SelectorPaneControls content control if it is
                // wider than the column sum, else the grid if it is wider, else the sum itself.
                // For example, columns of 100 and 150 with a 300-wide grid and no pane give 300
                // plus padding.
                if (passController != null && passController.ActualWidth > sum)
                {
                    parent.Width = passController.ActualWidth + padding;
                }
                else if (grid.ActualWidth > sum)
                {
                    parent.Width = grid.ActualWidth + padding;
                }
                else
                {
                    parent.Width = sum + padding;
                }
            }
        }
    }
}
