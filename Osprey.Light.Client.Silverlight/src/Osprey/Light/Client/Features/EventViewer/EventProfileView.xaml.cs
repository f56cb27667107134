/*
 * Code-behind for the event profile view, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileView : UserControl
    {
        public EventProfileView()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
