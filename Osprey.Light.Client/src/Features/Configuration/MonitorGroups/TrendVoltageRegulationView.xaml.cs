/*
 * WPF user control defined wholly by its paired XAML, with no added logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	/// <summary>
	/// Interaction logic for TrendVoltageRegulationView.xaml
	/// </summary>
	public partial class TrendVoltageRegulationView : UserControl
	{
		public TrendVoltageRegulationView()
		{
			// Loads the XAML tree; skipping it leaves named elements null.
			this.InitializeComponent();
		}
	}
}
