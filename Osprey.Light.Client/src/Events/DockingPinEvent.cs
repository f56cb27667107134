/*
 * Message describing a docking pane state change: a kind label, the Telerik event arguments, the
 * pane and its size.
 */
using System;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Events
{
    public class DockingPinEvent
    {
        public string Kind { get; set; }
        public StateChangeEventArgs eventArgs { get; set; }
        public Double Width { get; set; }
        public Double Height { get; set; }
        public RadPane Pane { get; set; }

    }
}
