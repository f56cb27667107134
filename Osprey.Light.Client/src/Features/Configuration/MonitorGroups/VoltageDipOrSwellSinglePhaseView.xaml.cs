/*
 * WPF user control whose content is declared completely in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	/// <summary>
	/// Interaction logic for VoltageDipOrSwellSinglePhaseView.xaml
	/// </summary>
	public partial class VoltageDipOrSwellSinglePhaseView : UserControl
	{
		public VoltageDipOrSwellSinglePhaseView()
		{
			// Loads that markup; omitting this call renders an empty control.
			this.InitializeComponent();
		}
	}
}
