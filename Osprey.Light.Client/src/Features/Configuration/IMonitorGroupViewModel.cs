/*
 * Contracts for bindable monitor groups: callers fetch monitor view models by channel number, by
 * index or singly, reset defaults, and read naming and type data; the choice variant adds a
 * sliding-reference switch.
 */
using Osprey.Common.DataContracts;
using System;
using System.ComponentModel;

namespace Osprey.Light.Client.Features.Configuration
{
    public interface IChoiceMonitorGroupViewModel : IMonitorGroupViewModel, INotifyPropertyChanged
    {
        bool UseSlidingReference { get; set; }

    }

    public interface IMonitorGroupViewModel : INotifyPropertyChanged
    {
        MonitorViewModel GetMonitorForChannel(int number);
        MonitorViewModel GetMonitor();
        MonitorViewModel GetMonitorAt(int monitorIndex);
        void ApplyDefaultValues();
        string Name { get; }
        string GroupName { get; }
        string ReplicateName { get; }
        string ReplicateMonitorName { get; }
        /// <summary>
        /// Nullable and settable, so a group may have no replicate number.
        /// </summary>
        Int32? ReplicateNum { get; set; }
        bool IsIncluded { get; set; }
        bool IsApplicable { get; }
        MonitorGroupType Type { get; }
    }
}
