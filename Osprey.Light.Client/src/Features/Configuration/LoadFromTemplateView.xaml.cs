/*
 * Code-behind for a XAML view whose constructor only builds its declared controls.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    public partial class LoadFromTemplateView 
    {
        public LoadFromTemplateView()
        {
            // Without this call the markup's controls are never created.
            InitializeComponent();
        }
    }
}
