/*
 * Maps integer topology codes 1 to 6 to named members for DataContract serialization;
 * MeterPointsMeterTable casts each TopologyID to it, printing member names in CSV.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Values start at 1, so 0 matches no topology.
    /// </summary>
    [DataContract]
    public enum MeterPointTopologyEnum
    {
        [EnumMember]
        Star = 1,

        [EnumMember]
        Delta = 2,

        [EnumMember]
        SinglePhase = 3,

        [EnumMember]
        DC = 4,
        
        [EnumMember]
        DeltaPhaseCurrent = 5,

        [EnumMember]
        Split = 6,
    }
}
