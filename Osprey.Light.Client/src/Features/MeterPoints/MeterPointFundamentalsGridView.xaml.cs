/*
 * WPF user control; constructing it only loads its XAML layout, since InitializeComponent must run
 * before named elements exist.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
	using System.Windows.Controls;
	using Telerik.Windows.Controls.GridView;

	public partial class MeterPointFundamentalsGridView : UserControl
	{
		public MeterPointFundamentalsGridView()
		{
			this.InitializeComponent();
		}
	}
}
