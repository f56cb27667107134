/*
 * Code-behind that only loads its XAML-defined layout when constructed, with no further logic.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.TrendViewer
{
    /// <summary>
    /// Interaction logic for TrendViewerView.xaml
    /// </summary>
    public partial class TrendViewerView : UserControl
    {
        public TrendViewerView()
        {
            this.InitializeComponent();
        }

    }
}
