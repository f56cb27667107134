/*
 * Silverlight user control with no logic of its own; its content comes from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphHarmonicSpectrumView : UserControl
    {
        public GraphHarmonicSpectrumView()
        {
            // Builds the XAML-declared elements; any named child is null until this runs.
            InitializeComponent();
        }
    }
}
