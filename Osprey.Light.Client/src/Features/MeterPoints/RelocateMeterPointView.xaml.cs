/*
 * WPF user control code-behind that adds no behavior of its own beyond loading its XAML-declared
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.MeterPoints
{
	/// <summary>
	/// Interaction logic for RelocateMeterPointView.xaml
	/// </summary>
	public partial class RelocateMeterPointView : UserControl
	{
		public RelocateMeterPointView()
		{
			// Builds the elements declared in the XAML; without this call the control would render
			// empty.
			this.InitializeComponent();
		}
	}
}
