/*
 * A WPF user control whose constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointHarmonicsMaskView : UserControl
    {
        public MeterPointHarmonicsMaskView()
        {
            this.InitializeComponent();
        }
    }
}
