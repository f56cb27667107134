/*
 * WPF user control whose code-behind only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class SynchroFrequencyView : UserControl
    {
        public SynchroFrequencyView()
        {
            // Builds the controls declared in markup.
            InitializeComponent();
        }
    }
}
