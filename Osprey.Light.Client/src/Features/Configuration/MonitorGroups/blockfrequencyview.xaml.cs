/*
 * Code-behind whose constructor loads the view's XAML markup through InitializeComponent.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class BlockFrequencyView
    {
        public BlockFrequencyView()
        {
            InitializeComponent();
        }
    }
}
