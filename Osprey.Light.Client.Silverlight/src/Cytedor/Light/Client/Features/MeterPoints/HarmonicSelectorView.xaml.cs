/*
 * Code-behind for the harmonic selector view; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class HarmonicSelectorView : UserControl
    {
        public HarmonicSelectorView()
        {
            InitializeComponent();
        }
    }
}
