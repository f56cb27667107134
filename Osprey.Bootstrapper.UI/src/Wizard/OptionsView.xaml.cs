namespace Osprey.Bootstrapper.UI.Wizard
{

    /// <summary>
    /// Interaction logic for OptionsView.xaml
    /// </summary>
    public partial class OptionsView
    {
        public OptionsView()
        {
            // Loads OptionsView.xaml; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
