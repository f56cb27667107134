using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Interaction logic for ImportMetersView.xaml
    /// </summary>
    public partial class ImportMetersView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML for the meter import view.
        /// </summary>
        public ImportMetersView()
        {
            InitializeComponent();
        }
    }
}
