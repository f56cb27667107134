/*
 * Code-behind for the write-password view, which only loads its layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Shell
{
    public partial class WritePasswordView : UserControl
    {
        public WritePasswordView()
        {
            InitializeComponent();
        }
    }
}
