/*
 * Code-behind for the environment variable dialog that only loads its XAML; the behaviour sits in
 * the matching view model.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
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
}
