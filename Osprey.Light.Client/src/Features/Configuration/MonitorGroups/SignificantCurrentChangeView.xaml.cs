/*
 * WPF user control whose code-behind does nothing beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class SignificantCurrentChangeView : UserControl
    {
        public SignificantCurrentChangeView()
        {
            // Creates the elements declared in markup.
            InitializeComponent();
        }
    }
}
