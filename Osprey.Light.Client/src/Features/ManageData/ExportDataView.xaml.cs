using System.Windows.Controls;

namespace Osprey.Light.Client.Features.ManageData
{
    /// <summary>
    /// Interaction logic for ExportDataView.xaml
    /// </summary>
    public partial class ExportDataView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; the export options have no handlers here.
        /// </summary>
        public ExportDataView()
        {
            InitializeComponent();
        }
    }
}
