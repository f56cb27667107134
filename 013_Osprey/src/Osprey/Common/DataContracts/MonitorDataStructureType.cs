using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Implicit values from Unknown 0; inserting a member would renumber every later member in
    /// serialized data.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum MonitorDataStructureType
    {
        [EnumMember]
        Unknown = 0,
        
        [EnumMember]
        Waveform,
        
        [EnumMember]
        Cycle,
        
        [EnumMember]
        Trend,
        
        [EnumMember]
        Block,
        
        [EnumMember]
        Telemetry,
        
        [EnumMember]
        BlockRms,
        
        [EnumMember]
        TrendRms,

        [EnumMember]
        TrendMM,

        [EnumMember]
        ChannelPhasors
    }
}
