/*
 * WPF code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
    using System.Windows.Controls;

    public partial class MeterPointVoltageCurrentPhasorsAndWavesView : UserControl
    {
        public MeterPointVoltageCurrentPhasorsAndWavesView()
        {
            // Named XAML elements stay null until this call loads the markup.
            this.InitializeComponent();

        }
    }
}
