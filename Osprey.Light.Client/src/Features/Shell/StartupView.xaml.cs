using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Shell {
    /// <summary>
    /// Interaction logic for StartupView.xaml
    /// </summary>
    public partial class StartupView : UserControl {
        public StartupView() {
            // Builds the element tree from StartupView.xaml; named elements are null before this.
            InitializeComponent();
        }
    }
}
