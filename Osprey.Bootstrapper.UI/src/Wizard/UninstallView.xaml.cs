namespace Osprey.Bootstrapper.UI.Wizard
{
    /// <summary>
    /// Interaction logic for UninstallView.xaml
    /// </summary>
    public partial class UninstallView
    {
        public UninstallView()
        {
            // Loads UninstallView.xaml; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
