/*
 * Silverlight user control whose constructor only loads its markup-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class MainsSignallingView : UserControl
    {
        public MainsSignallingView()
        {
            InitializeComponent();
        }
    }
}
