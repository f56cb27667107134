/*
 * Code-behind for the single meter point realtime view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
  public partial class MeterPointSingleRealtimeView : UserControl
  {
    public MeterPointSingleRealtimeView()
    {
      InitializeComponent();
    }
  }
}
