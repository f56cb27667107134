/*
 * Code-behind for the voltage distortion block view; its constructor only loads the paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Osprey.Light.Strings;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class BlockVoltageDistortionView : UserControl
    {
        public BlockVoltageDistortionView()
        {
            InitializeComponent();
        }
    }
}
