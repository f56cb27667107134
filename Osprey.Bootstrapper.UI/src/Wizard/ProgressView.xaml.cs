namespace Osprey.Bootstrapper.UI.Wizard
{

    /// <summary>
    /// Interaction logic for ProgressView.xaml
    /// </summary>
    public partial class ProgressView
    {
        public ProgressView()
        {
            // Loads ProgressView.xaml; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
