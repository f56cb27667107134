/*
 * Code-behind for a parameter view that turns on hierarchical virtualization for its Telerik tree
 * and gives numeric up-down controls a one-decimal number format as they load.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphParameterView : UserControl
    {
        public GraphParameterView()
        {
            InitializeComponent();
            ParamTree.SetValue(TreeViewPanel.VirtualizationModeProperty, Telerik.Windows.Controls.TreeView.VirtualizationMode.Hierarchical);
        }

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The cast throws if this handler is attached to any element other than a
            // RadNumericUpDown.
            var numericUpDown = (RadNumericUpDown)sender;
            numericUpDown.NumberFormatInfo = new NumberFormatInfo()
            {
                NumberDecimalDigits = 1
            };
        }
    }
}
