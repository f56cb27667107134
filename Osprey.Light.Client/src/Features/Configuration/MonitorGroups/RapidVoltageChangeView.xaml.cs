using System.Windows.Controls;


namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	/// <summary>
	/// Interaction logic for RapidVoltageChangeView.xaml
	/// </summary>
	public partial class RapidVoltageChangeView : UserControl
	{
		/// <summary>
		/// InitializeComponent loads the markup; named controls exist only after it.
		/// </summary>
		public RapidVoltageChangeView()
		{
			InitializeComponent();
		}
	}
}
