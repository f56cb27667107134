using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Meters
{
    public partial class SelectInstrumentView : UserControl
    {
        /// <summary>
        /// Keep this view free of logic. Caliburn.Micro pairs it with its view model by name and
        /// binds the named controls, Instruments, Select and Cancel, to view model members of the
        /// same names; MeterList lists the chosen instrument's free channels (Meters).
        /// </summary>
        public SelectInstrumentView()
        {
            InitializeComponent();
        }
    }
}
