/*
 * Code-behind for a WPF user control with no logic of its own.
 */
using System.Windows.Controls;


namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    /// <summary>
    /// Interaction logic for MainsSignallingView.xaml
    /// </summary>
    public partial class MainsSignallingView : UserControl
    {
        public MainsSignallingView()
        {
            // Builds the control's visual content from its XAML.
            InitializeComponent();
        }
    }
}
