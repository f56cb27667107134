/*
 * Code-behind for the frequency block view, whose constructor only loads the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Osprey.Light.Strings;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class BlockFrequencyView : UserControl
    {
        public BlockFrequencyView()
        {
            InitializeComponent();
        }
    }
}
