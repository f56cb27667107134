namespace Osprey.Bootstrapper.UI.Wizard
{

    /// <summary>
    /// Interaction logic for PathView.xaml
    /// </summary>
    public partial class PathView
    {
        /// <summary>
        /// Caliburn.Micro binds the Browse button to a same-named view model action.
        /// </summary>
        public PathView()
        {
            InitializeComponent();
        }
    }
}
