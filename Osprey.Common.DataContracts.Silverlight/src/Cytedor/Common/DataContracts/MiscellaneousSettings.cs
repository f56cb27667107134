/*
 * A flat settings contract in which each value is paired with a boolean flag, named Has...Changed
 * or LogLevelChanged. These flags are plain auto-properties; nothing in this class sets them,
 * checks them or ties them to their values.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class MiscellaneousSettings
    {
        [DataMember] public SpaceReclaimerSettings SpaceReclaimerSettings { get; set; }
        [DataMember] public bool HasSpaceReclaimerSettingsChanged { get; set; }
        [DataMember] public string TimeSource { get; set; }
        [DataMember] public bool HasTimeSourceChanged { get; set; }
        [DataMember] public string NetworkTimeCustomServer { get; set; }
        [DataMember] public bool HasNetworkTimeCustomServerChanged { get; set; }
        [DataMember] public string ModbusPassword { get; set; }
        [DataMember] public bool HasModbusPasswordChanged { get; set; }
        [DataMember] public LogLevelEnum LogLevel { get; set; }
        [DataMember] public bool LogLevelChanged { get; set; }
    }
}
