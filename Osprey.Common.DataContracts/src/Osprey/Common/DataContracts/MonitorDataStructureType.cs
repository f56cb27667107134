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
        ChannelPhasors,

        /// <summary>Graph sources of the server database: the measurement tables, the
        /// summary statistics and the Duo tables (GRAPH_NODES.MONITOR_DATA_STRUCTURE_ID).</summary>
        [EnumMember]
        Wideband,

        [EnumMember]
        Summary,

        [EnumMember]
        Duo
    }
}
