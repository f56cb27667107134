using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Cytedor.Light.Client.Assets.Resources;
using Cytedor.Light.Client.Framework;
using Cytedor.Light.Client.Framework.GraphBehaviour.AxisScroller;
using Cytedor.Light.Client.Framework.GraphBehaviour.CrossHair;
using Cytedor.Light.Client.Framework.GraphBehaviour.LineProfile;
using Cytedor.Light.Client.Framework.GraphBehaviour.RectangleSelection;
using Cytedor.Light.Client.Framework.GraphBehaviour.Zooming;

using Telerik.Windows.Controls;


namespace Cytedor.Light.Client.Features.EventViewer
{
    public partial class EventProfileCycleOrBlockTwoChartView : UserControl
    {
        /// <summary>
        /// Builds the two stacked charts from XAML. Each chart takes an equal share of the height.
        /// </summary>
        public EventProfileCycleOrBlockTwoChartView()
        {
            InitializeComponent();
        }
    }
}
