/*
 * Code-behind for the Other configuration view; the constructor only loads its XAML components.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Configuration.ConfigurationWorkspace
{
    public partial class Other
    {
        public Other()
        {
            this.InitializeComponent();
        }
    }
}
