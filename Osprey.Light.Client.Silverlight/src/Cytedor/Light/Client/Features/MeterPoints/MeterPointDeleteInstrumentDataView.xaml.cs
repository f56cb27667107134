/*
 * Code-behind for the delete-instrument-data view; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointDeleteInstrumentDataView : UserControl
    {
        public MeterPointDeleteInstrumentDataView()
        {
            InitializeComponent();
        }
    }
}
