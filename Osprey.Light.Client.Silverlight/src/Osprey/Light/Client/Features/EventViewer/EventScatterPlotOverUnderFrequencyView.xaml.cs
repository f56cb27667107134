/*
 * Code-behind for the over and under frequency scatter plot view; it only loads the view's XAML
 * layout through InitializeComponent.
 */
namespace Osprey.Light.Client.Features.EventViewer
{
    #region Framework using statements

    using System.Windows.Controls;

    #endregion Framework using statements

    public partial class EventScatterPlotOverUnderFrequencyView : UserControl
    {
        #region Constructors

        public EventScatterPlotOverUnderFrequencyView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
