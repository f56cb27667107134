using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointDeleteCriteriaView : UserControl
    {
        /// <summary>
        /// Under Caliburn.Micro conventions, the Delete* radio buttons, DeviceMeterPoints and
        /// LoadMeterPoints bind to view model members of those names. Renaming a control in the
        /// XAML silently drops its binding.
        /// </summary>
        public MeterPointDeleteCriteriaView()
        {
            // Named elements are null until this call loads the XAML, so any code touching them
            // must come after it.
            InitializeComponent();
        }
    }
}
