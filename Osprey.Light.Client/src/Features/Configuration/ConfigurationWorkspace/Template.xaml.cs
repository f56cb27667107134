/*
 * Code-behind adding no behaviour; the constructor only builds the control's XAML-defined layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class Template : UserControl
    {
        public Template()
        {
            InitializeComponent();
        }
    }
}
