/*
 * Code-behind for the current exceedance scatter plot view; it only loads the view's XAML layout
 * through InitializeComponent.
 */
namespace Osprey.Light.Client.Features.EventViewer
{
    #region Framework using statements

    using System.Windows.Controls;

    #endregion Framework using statements

    public partial class EventScatterPlotCurrentExceedanceView : UserControl
    {
        #region Constructors

        public EventScatterPlotCurrentExceedanceView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
