/*
 * Code-behind for the second wave chart control, which is defined in markup.
 */
using System.Windows;
using System.Windows.Controls;
using Osprey.Common.Interfaces;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileWaveTwoChartView : UserControl
    {
        public EventProfileWaveTwoChartView()
        {
            // Loads the markup-declared layout into this control.
            InitializeComponent();
        }
    }
}
