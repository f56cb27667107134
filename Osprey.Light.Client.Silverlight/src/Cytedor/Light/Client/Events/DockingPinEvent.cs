/*
 * Holds the data of a docking pin change in settable properties: a kind string, the Telerik
 * state-change arguments, a width and height, and the RadPane involved.
 */
using System.Windows.Controls;
using System.Windows.Controls.Data;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
namespace Osprey.Light.Client.Events
{
	public class DockingPinEvent
	{
		public string Kind { get; set; }

        public StateChangeEventArgs eventArgs { get; set;  }

		public double Width { get; set; }
		public double Height { get; set; }

		public RadPane Pane {get; set;}

		public DockingPinEvent()
		{
		}
	}
}
