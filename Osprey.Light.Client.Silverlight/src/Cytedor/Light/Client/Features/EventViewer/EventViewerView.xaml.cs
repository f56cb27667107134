using System.Windows.Controls;
using Osprey.Light.Client.Assets.Culture;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// Interaction logic for EventViewerView.xaml
    /// </summary>
    public partial class EventViewerView : UserControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="EventViewerView"/> class.
        /// </summary>
        public EventViewerView()
        {
            // Caliburn.Micro binds the named buttons to view-model methods of the same name;
            // CanDeleteEvent guards Delete.
            InitializeComponent();
        }
    }
}
