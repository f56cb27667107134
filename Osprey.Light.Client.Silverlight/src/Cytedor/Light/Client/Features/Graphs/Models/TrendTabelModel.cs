/*
 * Holds a name, a bindable collection of data-availability items and a period. The constructor
 * sets all three, and the period defaults to 0 and stays settable afterwards.
 */
namespace Osprey.Light.Client.Features.Graphs.Models
{
    using Caliburn.Micro;
    using Common.DataContracts.Controls;

    public class TrendTabelModel
    {
        public TrendTabelModel(
            string name, 
            BindableCollection<IDataAvailability> container,
            int period = 0)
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
