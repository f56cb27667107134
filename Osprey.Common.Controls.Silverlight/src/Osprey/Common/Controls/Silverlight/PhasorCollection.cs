/*
 * An observable list of phasors whose change notifications PhasorDiagram uses to rebuild its
 * children.
 */
using System.Collections.ObjectModel;

namespace Osprey.Common.Controls.Silverlight
{
  public class PhasorCollection : ObservableCollection<Phasor>
  {
  }
}
