/*
 * Code-behind for a Silverlight user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointHarmonicsMaskView : UserControl
    {
        public MeterPointHarmonicsMaskView()
        {
            InitializeComponent();
        }
    }
}
