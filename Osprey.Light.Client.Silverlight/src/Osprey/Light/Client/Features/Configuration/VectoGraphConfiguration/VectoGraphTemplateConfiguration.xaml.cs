/*
 * Code-behind for the VectoGraph template configuration view; its constructor only loads the
 * paired XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphTemplateConfiguration : UserControl
    {
        public VectoGraphTemplateConfiguration()
        {
            InitializeComponent();
        }
    }
}
