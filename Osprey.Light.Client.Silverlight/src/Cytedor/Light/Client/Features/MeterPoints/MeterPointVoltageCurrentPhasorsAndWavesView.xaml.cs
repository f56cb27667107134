/*
 * Code-behind for the voltage and current phasor view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
  public partial class MeterPointVoltageCurrentPhasorsAndWavesView : UserControl
  {
    public MeterPointVoltageCurrentPhasorsAndWavesView()
    {
      InitializeComponent();
    }
  }
}
