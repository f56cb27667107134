/*
 * Loads the control's XAML-defined layout through InitializeComponent and holds no other logic.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Preferences
{
    /// <summary>
    /// Interaction logic for PreferencesConfigView.xaml
    /// </summary>
    public partial class PreferencesConfigView : UserControl
    {
        public PreferencesConfigView()
        {
            InitializeComponent();
        }
    }
}
