/*
 * Contract for a monitor group view model that raises property-change notifications and exposes
 * its monitors, name, inclusion and applicability flags, defaults and group type.
 */
using System.ComponentModel;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration
{
    public interface IMonitorGroupViewModel : INotifyPropertyChanged
    {
        MonitorViewModel GetMonitorForChannel(int number);
        MonitorViewModel GetMonitor();
        string Name { get; }
        bool IsIncluded { get; set; }
        bool IsApplicable { get; }
        void ApplyDefaultValues();
        MonitorGroupType Type { get; }
    }
}
