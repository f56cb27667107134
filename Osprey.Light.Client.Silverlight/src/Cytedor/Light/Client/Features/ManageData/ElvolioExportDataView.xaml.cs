/*
 * Code-behind for the export view; its constructor only loads the XAML-defined layout.
 */
namespace Osprey.Light.Client.Features.ManageData
{
	public partial class ElvolioExportDataView
	{
        public ElvolioExportDataView()
		{
			InitializeComponent();
        }
	}
}
