/*
 * WPF user control with no logic of its own beyond loading its XAML-declared layout.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
	using System.Windows.Controls;

	public partial class MeterPointDeleteOspreyDataView : UserControl
	{
		public MeterPointDeleteOspreyDataView()
		{
			this.InitializeComponent();
		}
	}
}
