/*
 * Wiring topology of a metering point, numbered 1 to 5 and serialized by member name; the value 0
 * has no member.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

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
    }
}
