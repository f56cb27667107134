/*
 * Code-behind for the remote environment variables view; it only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication;

/// <summary>
/// Interaction logic for ManageRemoteEnvironmentVariablesView.xaml
/// </summary>
public partial class ManageRemoteEnvironmentVariablesView : UserControl
{
    public ManageRemoteEnvironmentVariablesView()
    {
        InitializeComponent();
    }
}
