/*
 * Bundles several settings, each paired with a boolean change flag, for example
 * SpaceReclaimerSettings with HasSpaceReclaimerSettingsChanged and LogLevel with LogLevelChanged.
 * Values and flags are independent auto-properties, so setting a value does not set its flag, and
 * a sender has to set both.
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
        [DataMember]
        public SpaceReclaimerSettings SpaceReclaimerSettings { get; set; }

        [DataMember]
        public bool HasSpaceReclaimerSettingsChanged { get; set; }

        [DataMember]
        public string TimeSource { get; set; }

        [DataMember]
        public bool HasTimeSourceChanged { get; set; }

        [DataMember]
        public string NetworkTimeCustomServer { get; set; }

        [DataMember]
        public bool HasNetworkTimeCustomServerChanged { get; set; }

        [DataMember]
        public string ModbusPassword { get; set; }

        [DataMember]
        public bool HasModbusPasswordChanged { get; set; }

        [DataMember]
        public LogLevelEnum LogLevel { get; set; }

        [DataMember]
        public bool LogLevelChanged { get; set; }
    }
}
