/*
 * WPF user control whose visuals are declared entirely in its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	/// <summary>
	/// Interaction logic for TrendVoltageDistortionView.xaml
	/// </summary>
	public partial class TrendVoltageDistortionView : UserControl
	{
		public TrendVoltageDistortionView()
		{
			// Builds the XAML content; without it nothing renders.
			this.InitializeComponent();
		}
	}
}
