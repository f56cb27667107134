/*
 * WPF user control whose layout lives entirely in its paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	/// <summary>
	/// Interaction logic for TrendVoltageUnbalanceView.xaml
	/// </summary>
	public partial class TrendVoltageUnbalanceView : UserControl
	{
		public TrendVoltageUnbalanceView()
		{
			// Builds the markup's elements; the control is blank without it.
			this.InitializeComponent();
		}
	}
}
