/*
 * Code-behind for the ratio calculator view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class RatioCalculatorView : UserControl
    {
        public RatioCalculatorView()
        {
            InitializeComponent();
        }
    }
}
