/*
 * Code-behind for the manage-instrument view; it only loads its XAML.
 */
namespace Osprey.Light.Client.Features.Communication
{
  using System.Windows.Controls;


  public partial class ManageInstrumentView
  {
    public ManageInstrumentView()
    {
      InitializeComponent();
    }
  }
}
