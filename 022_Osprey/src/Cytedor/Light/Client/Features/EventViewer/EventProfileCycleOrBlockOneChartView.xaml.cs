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

using ExpansionMode = Telerik.Windows.Controls.ExpansionMode;


namespace Cytedor.Light.Client.Features.EventViewer
{
    public partial class EventProfileCycleOrBlockOneChartView : UserControl
    {
        /// <summary>
        /// Builds the view from its XAML. The chart gets its title, series, behaviour and axis
        /// titles by binding to the view model.
        /// </summary>
        public EventProfileCycleOrBlockOneChartView()
        {
            InitializeComponent();
        }
    }
}
