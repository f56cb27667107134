using System.Windows.Controls;


namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	/// <summary>
	/// Interaction logic for OscillationPhasorView.xaml
	/// </summary>
	public partial class OscillationPhasorView : UserControl
	{
		/// <summary>
		/// Code touching XAML-named elements must come after InitializeComponent runs.
		/// </summary>
		public OscillationPhasorView()
		{
			InitializeComponent();
		}
	}
}
