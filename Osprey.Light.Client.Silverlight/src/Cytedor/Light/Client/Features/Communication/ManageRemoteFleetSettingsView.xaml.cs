/*
 * Code-behind for the fleet settings dialog that only loads its XAML and adds no behaviour of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    /// <summary>
    /// Interaction logic for ManageRemoteFleetSettingsView.xaml
    /// </summary>
    public partial class ManageRemoteFleetSettingsView : UserControl
    {

        public ManageRemoteFleetSettingsView()
        {
            InitializeComponent();

        }
    }
}
