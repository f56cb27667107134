/*
 * Code-behind for the export view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.ManageData {
  public partial class ExportDataView : UserControl {
    public ExportDataView() {
      InitializeComponent();
    }
  }
}
