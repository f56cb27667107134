/*
 * Code-behind for the two-chart event profile view; its constructor only calls InitializeComponent
 * to load and connect the control's XAML, and no element or binding is set up in code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.GraphBehaviour.AxisScroller;
using Osprey.Light.Client.Framework.GraphBehaviour.CrossHair;
using Osprey.Light.Client.Framework.GraphBehaviour.LineProfile;
using Osprey.Light.Client.Framework.GraphBehaviour.RectangleSelection;
using Osprey.Light.Client.Framework.GraphBehaviour.Zooming;

using Telerik.Windows.Controls;


namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileCycleOrBlockTwoChartView : UserControl
    {
        public EventProfileCycleOrBlockTwoChartView()
        {
            InitializeComponent();
        }
    }
}
