/*
 * Code-behind for a WPF user control whose layout and bindings live in XAML.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using System.Windows.Controls;

    public partial class CurrentExceedanceView : UserControl
    {
        public CurrentExceedanceView()
        {
            this.InitializeComponent();
        }
    }
}
