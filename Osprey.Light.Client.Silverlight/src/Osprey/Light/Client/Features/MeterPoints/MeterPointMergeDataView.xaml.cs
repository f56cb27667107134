/*
 * Code-behind for a user control that only loads its markup through InitializeComponent.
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
