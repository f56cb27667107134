/*
 * An observable list of phasors. PhasorDiagram listens to its change events and rebuilds its drawn
 * phasors when the list changes.
 */
using System.Collections.ObjectModel;

namespace Osprey.Common.Controls.Silverlight
{
	public class PhasorCollection : ObservableCollection<Phasor>
	{
		public PhasorCollection()
		{
		}
	}
}
