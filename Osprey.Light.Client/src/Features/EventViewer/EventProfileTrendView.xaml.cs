/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML-defined content.
 */
using System.Windows.Controls;


#pragma warning disable IDE1006 // Naming Styles
namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// Interaction logic for EventProfileTrendView.xaml
    /// </summary>
    public partial class EventProfileTrendView : UserControl
    {
        public EventProfileTrendView()
        {
            // Creates the XAML elements, so any constructor code added later belongs after this
            // call.
            InitializeComponent();
        }
    }
}
#pragma warning restore IDE1006 // Naming Styles
