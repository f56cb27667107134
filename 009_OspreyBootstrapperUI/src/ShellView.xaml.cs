using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace Osprey.Bootstrapper.UI
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : UserControl
    {
        public ShellView()
        {
            InitializeComponent();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Drags the whole main window, not this control, so any press moves the installer.
            Application.Current.MainWindow.DragMove();
        }
    }
}
