namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphTemplateConfiguration
    {
        public VectoGraphTemplateConfiguration()
        {
            // This view declares no named controls, so there is nothing to bind by convention.
            InitializeComponent();
        }
    }
}
