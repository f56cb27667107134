/*
 * Code-behind for the startup view; it only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Shell
{
    public partial class StartupView : UserControl
    {
        public StartupView()
        {
            InitializeComponent();
        }
    }
}
