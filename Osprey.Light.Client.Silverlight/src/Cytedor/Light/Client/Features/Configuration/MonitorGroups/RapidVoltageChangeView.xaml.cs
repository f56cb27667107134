/*
 * Code-behind for a user control with no logic of its own beyond building its markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public partial class RapidVoltageChangeView : UserControl
    {
        /// <summary>
        /// Only loads the XAML.
        /// </summary>
        public RapidVoltageChangeView()
        {
            // Named markup elements stay null until this call assigns them.
            InitializeComponent();
        }
    }
}
