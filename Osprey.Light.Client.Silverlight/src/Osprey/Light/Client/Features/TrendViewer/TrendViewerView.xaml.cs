/*
 * Code-behind for the trend viewer view; it only loads the component tree defined in XAML.
 */
using System.Windows.Controls;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.TrendViewer
{
    public partial class TrendViewerView : UserControl
    {
        public TrendViewerView()
        {
            InitializeComponent();
        }
    }
}
