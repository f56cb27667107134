/*
 * Code-behind for a WPF user control whose visual content comes entirely from its paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Visiblox.Charts;


#pragma warning disable IDE1006 // Naming Styles
namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileCycleOrBlockTwoChartView : UserControl
    {
        public EventProfileCycleOrBlockTwoChartView()
        {
            // Loads that markup; elements named in the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
#pragma warning restore IDE1006 // Naming Styles
