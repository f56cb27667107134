/*
 * Code-behind for the two-chart waveform view; it only loads the view's XAML through
 * InitializeComponent.
 */
namespace Osprey.Light.Client.Features.EventViewer
{
    using System.Windows.Controls;

    public partial class EventProfileWaveTwoChartView : UserControl
    {
        #region Constructors

        public EventProfileWaveTwoChartView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
