/*
 * Code-behind for the configuration workspace user control; the constructor just loads its
 * XAML-defined content.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    using System.Windows.Controls;

    public partial class ConfigurationWorkspaceView : UserControl
    {
        #region Constructors and Destructors

        public ConfigurationWorkspaceView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
