/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Interaction logic for RatioCalculatorView.xaml
    /// </summary>
    public partial class RatioCalculatorView : UserControl
    {
        public RatioCalculatorView()
        {
            InitializeComponent();
        }
    }
}
