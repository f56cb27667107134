/*
 * WPF user control whose content comes wholly from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	/// <summary>
	/// Interaction logic for ThreePhaseVoltageInterruptionView.xaml
	/// </summary>
	public partial class ThreePhaseVoltageInterruptionView : UserControl
	{
		public ThreePhaseVoltageInterruptionView()
		{
			// Loads that markup; skipping this call leaves the control empty.
			this.InitializeComponent();
		}
	}
}
