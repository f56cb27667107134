/*
 * A WPF user control whose whole layout and content come from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
  public partial class MeterPointTimedRecordingView : UserControl
  {
    public MeterPointTimedRecordingView()
    {
      // Loads the XAML element tree, so named elements stay null until this runs.
      InitializeComponent();
    }
  }
}
