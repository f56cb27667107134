/*
 * Code-behind for the one-chart event profile view; its constructor only calls
 * InitializeComponent, which loads and connects the control's XAML, and no element, binding or
 * handler is set up in this code.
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

using ExpansionMode = Telerik.Windows.Controls.ExpansionMode;


namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileCycleOrBlockOneChartView : UserControl
    {
        public EventProfileCycleOrBlockOneChartView()
        {
            InitializeComponent();
        }
    }
}
