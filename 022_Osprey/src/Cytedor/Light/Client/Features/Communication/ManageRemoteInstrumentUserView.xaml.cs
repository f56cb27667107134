namespace Osprey.Light.Client.Features.Communication
{
  using System.Windows.Controls;


  public partial class ManageRemoteInstrumentUserView
  {
    /// <summary>
    /// Code-behind only loads the XAML; behaviour lives in the view model.
    /// </summary>
    public ManageRemoteInstrumentUserView()
    {
      InitializeComponent();
    }
  }
}
