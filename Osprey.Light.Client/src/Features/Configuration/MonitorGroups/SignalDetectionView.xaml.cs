/*
 * WPF user control whose code-behind only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class SignalDetectionView : UserControl
    {
        public SignalDetectionView()
        {
            // Builds the controls declared in markup.
            InitializeComponent();
        }
    }
}
