/*
 * Code-behind for a XAML view whose constructor only loads its markup-defined layout.
 */
namespace Osprey.Light.Client.Features.Meters
{
    public partial class MeterUpdateFirmwareView
    {
        public MeterUpdateFirmwareView()
        {
            InitializeComponent();
        }
    }
}
