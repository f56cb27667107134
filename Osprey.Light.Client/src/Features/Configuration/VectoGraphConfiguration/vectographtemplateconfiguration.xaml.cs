namespace Osprey.Light.Client.Features.Configuration.VectoGraphConfiguration
{
    public partial class VectoGraphTemplateConfiguration
    {
        public VectoGraphTemplateConfiguration()
        {
            // The template's name, type and description bind to same-named view model members by convention.
            InitializeComponent();
        }
    }
}
