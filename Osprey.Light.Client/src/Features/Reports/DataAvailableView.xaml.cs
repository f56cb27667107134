/*
 * Gives rectangles in this view a hover highlight: entering one swaps in a hover brush from the
 * control's resources, and leaving restores the normal brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Osprey.Light.Client.Features.Reports
{
  public partial class DataAvailableView : UserControl
  {
    public DataAvailableView()
    {
      InitializeComponent();
    }

    private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
    {
      var r = sender as Rectangle;
      // The brush is looked up by key in this control's own Resources on every event.
      r.Fill = this.Resources["HoverFillColor"] as SolidColorBrush;
    }
    private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
    {
      var r = sender as Rectangle;
      r.Fill = this.Resources["NormalFillColor"] as SolidColorBrush;
    }
  }
}
