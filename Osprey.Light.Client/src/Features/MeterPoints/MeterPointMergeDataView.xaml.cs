/*
 * WPF user control whose code-behind does nothing beyond initializing its components.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointMergeDataView : UserControl
    {
        public MeterPointMergeDataView()
        {
            InitializeComponent();
        }
    }
}
