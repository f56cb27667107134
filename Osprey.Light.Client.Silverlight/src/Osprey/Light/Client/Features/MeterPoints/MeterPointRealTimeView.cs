using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls.Chart;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Description for MeterPointRealTimeView.
    /// </summary>
    public partial class MeterPointRealTimeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the MeterPointRealTimeView class.
        /// </summary>
        public MeterPointRealTimeView()
        {
            InitializeComponent();

            // All four charts share the one legend style declared in the view's resources, so a
            // change to CustomLegendStyle restyles every chart.
            RadChart1.LegendStyle = CustomLegendStyle;
            RadChart2.LegendStyle = CustomLegendStyle;
            RadChart3.LegendStyle = CustomLegendStyle;
            RadChart4.LegendStyle = CustomLegendStyle;
        }
    }
}
