/*
 * Shapes of monitor data, Waveform to Telemetry numbered 1 to 5 with Unknown at 0, marked both as
 * a data contract and Serializable.
 */
namespace Osprey.Common.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [Serializable]
    public enum MonitorDataStructureType
    {
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        Waveform = 1,

        [EnumMember]
        Cycle = 2,

        [EnumMember]
        Trend = 3,

        [EnumMember]
        Block = 4,

        [EnumMember]
        Telemetry = 5
    }
}
