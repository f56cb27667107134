using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Cytedor.Light.Client.Framework;

using Cytedor.Light.Client.Features.EventViewer.ScatterPlot;

namespace Cytedor.Light.Client.Features.EventViewer
{
    public partial class EventEventListView : UserControl
    {
        /// <summary>
        /// The view for the event list. It has no logic of its own.
        /// </summary>
        public EventEventListView()
        {
            InitializeComponent();
        }
    }
}
