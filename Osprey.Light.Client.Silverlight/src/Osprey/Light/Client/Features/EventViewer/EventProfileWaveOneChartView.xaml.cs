/*
 * Code-behind that loads the XAML layout for the single waveform chart view.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileWaveOneChartView : UserControl
    {
        public EventProfileWaveOneChartView()
        {
            InitializeComponent();
        }
    }
}
