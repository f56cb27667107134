/*
 * Code-behind for the template picker view; it only loads its XAML component tree.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class LoadFromTemplateView : UserControl
    {
        public LoadFromTemplateView()
        {
            InitializeComponent();
        }
    }
}
