/*
 * Code-behind for the event profile control, which gets its content from markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Charting;
using Osprey.Common.Interfaces;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventProfileView : UserControl
    {
        public EventProfileView()
        {
            // Builds the markup-declared elements; named fields stay null until this runs.
            InitializeComponent();
        }   
    }
}
