/*
 * Loads the XAML content, then switches its TreeView control to Telerik hierarchical
 * virtualization. InitializeComponent must run first so the control exists.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class TrendFilterView : UserControl
    {
        public TrendFilterView()
        {
            InitializeComponent();
            TreeView.SetValue(TreeViewPanel.VirtualizationModeProperty, Telerik.Windows.Controls.TreeView.VirtualizationMode.Hierarchical);
        }
    }
}
