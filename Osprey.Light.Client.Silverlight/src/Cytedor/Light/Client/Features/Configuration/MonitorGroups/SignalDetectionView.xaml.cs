/*
 * Code-behind that loads the signal detection view's XAML-defined layout via InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class SignalDetectionView : UserControl
    {
        public SignalDetectionView()
        {
            InitializeComponent();
        }
    }
}
