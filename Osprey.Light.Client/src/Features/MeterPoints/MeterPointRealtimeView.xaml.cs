using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
	public partial class MeterPointRealTimeView : UserControl
	{
		public MeterPointRealTimeView()
		{
			InitializeComponent();

			// Because we want the custom legend to have the exact same content as the legend,
			// we've put the legend style into the resources and we apply it here programmatically.
			RadChart1.LegendStyle = (System.Windows.Style)LayoutRoot.Resources["CustomLegendStyle"];
			// The same resource style is applied to all four charts, so changing CustomLegendStyle
			// changes every chart legend at once.
			RadChart2.LegendStyle = (System.Windows.Style)LayoutRoot.Resources["CustomLegendStyle"];
			RadChart3.LegendStyle = (System.Windows.Style)LayoutRoot.Resources["CustomLegendStyle"];
			RadChart4.LegendStyle = (System.Windows.Style)LayoutRoot.Resources["CustomLegendStyle"];
		}
	}
}
