/*
 * Code-behind for the event list view; its constructor only loads the XAML-defined layout through
 * InitializeComponent, nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Osprey.Light.Client.Framework;

using Osprey.Light.Client.Features.EventViewer.ScatterPlot;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventEventListView : UserControl
    {
        public EventEventListView()
        {
            InitializeComponent();
        }
    }
}
