/*
 * Silverlight user control whose visible content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs {
    public partial class GraphEventsView : UserControl {
        public GraphEventsView() {
            // Builds the XAML-defined layout; without this call the control stays empty.
            InitializeComponent();
        }
    }
}
