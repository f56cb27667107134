/*
 * Bundles a name, a bindable collection of data-availability items and a period number, which
 * defaults to 0 when the caller omits it.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts.Controls;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    public class TrendTabelModel
    {
        public TrendTabelModel(string name, BindableCollection<IDataAvailability> container, int period = 0)
        {
            Name = name;
            Container = container;
            Period = period;
        }

        public string Name { get; set; }

        public BindableCollection<IDataAvailability> Container { get; set; }

        public int Period { get; set; }
    }
}
