/*
 * Code-behind for the chronology timeline view; its constructor only loads the control's
 * XAML-defined layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.EventViewer
{
    public partial class EventChronologyView : UserControl
    {
        public EventChronologyView()
        {
            InitializeComponent();
        }
    }
}
