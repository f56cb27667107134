/*
 * Code-behind for a WPF user control; the constructor only builds the visual tree declared in
 * XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Interaction logic for SaveToTemplateView.xaml
    /// </summary>
    public partial class SaveToTemplateView : UserControl
    {
        public SaveToTemplateView()
        {
            InitializeComponent();
        }
    }
}
