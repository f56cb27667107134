/*
 * Code-behind for the first wave chart control, whose layout comes from markup.
 */
using System.Windows;
using System.Windows.Controls;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileWaveOneChartView : UserControl
    {
        public EventProfileWaveOneChartView()
        {
            // Must run first in the constructor so that the elements defined in markup exist.
            InitializeComponent();
        }
    }
}
