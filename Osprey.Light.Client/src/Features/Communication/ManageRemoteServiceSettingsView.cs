/*
 * Code-behind for a WPF user control whose content is defined in markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    /// <summary>
    /// Interaction logic for ManageRemoteServiceSettingsView.xaml
    /// </summary>
    public partial class ManageRemoteServiceSettingsView : UserControl
    {
        public ManageRemoteServiceSettingsView()
        {
            // Named markup elements stay null until this call builds the control's content.
            InitializeComponent();
        }
    }
}
