using System.Windows.Controls;

namespace Osprey.Light.Client.Features.TelemetryViewer
{
    /// <summary>
    /// Interaction logic for TelemetryViewerView.xaml
    /// </summary>
    public partial class TelemetryViewerView : UserControl
	{
		public TelemetryViewerView()
		{
			// Builds the XAML tree, including the ContentControl Caliburn.Micro fills by name.
			InitializeComponent();
		}
	}
}
