/*
 * A WPF user control's code-behind that only loads its XAML layout when constructed.
 */
using System.Windows.Controls;
using Osprey.Common.Interfaces;
using Caliburn.Micro; 

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// Interaction logic for EventSummaryView.xaml
    /// </summary>
    public partial class EventSummaryView : UserControl
    {
        public EventSummaryView()
        {
            // Loads the compiled XAML markup; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
