/*
 * Monitor kinds with explicit values 0 to 18 and no gaps. Each member is an EnumMember, so
 * serialization writes its name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public enum MonitorTypes
    {
        /// <summary>
        /// Unknown is 0, the value of an unset field of this type.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        Cycle = 1,

        [EnumMember]
        Signal = 2,

        [EnumMember]
        Trend = 3,

        [EnumMember]
        ThreePhase = 4,

        [EnumMember]
        Spike = 5,

        [EnumMember]
        Timer = 6,

        [EnumMember]
        Block = 7,

        [EnumMember]
        XTrigger = 8,

        [EnumMember]
        MainsSignalling = 9,

        [EnumMember]
        DigitalIO = 10,

        [EnumMember]
        RapidVoltageChange = 11,

        [EnumMember]
        BlockHarm = 12,

        [EnumMember]
        System = 13,

        [EnumMember]
        SmallSignalsV = 14,

        [EnumMember]
        SmallSignalsI = 15,

        [EnumMember]
        HyperTransient = 16,

        [EnumMember]
        OscillationPhasor = 17,

        /// <summary>
        /// SynchroPhasor is the highest value at 18; because every value is explicit, a new member
        /// needs its own unused number.
        /// </summary>
        [EnumMember]
        SynchroPhasor = 18
    }
}
