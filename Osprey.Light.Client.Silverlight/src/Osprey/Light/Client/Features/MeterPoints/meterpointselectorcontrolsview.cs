using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Description for MeterPointSelectorControlsView.
    /// </summary>
    public partial class MeterPointSelectorControlsView : UserControl, IMeterPointSelectorControlsView
    {
        /// <summary>
        /// Initializes a new instance of the MeterPointSelectorControlsView class.
        /// </summary>
        public MeterPointSelectorControlsView()
        {
            // Button names match the public methods and Can properties of the controls view model,
            // which Caliburn.Micro binds by convention.
            InitializeComponent();
        }
    }
}
