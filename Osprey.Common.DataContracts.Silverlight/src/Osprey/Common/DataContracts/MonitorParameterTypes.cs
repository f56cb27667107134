/*
 * The physical quantity or unit class that a monitor parameter measures, serialized by member name
 * as a data contract.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MonitorParameterTypes
    {
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Members after Unknown take implicit values in declaration order, so Voltage is 1 and
        /// HertzPerSec is 23; moving or inserting a member shifts the number of every member after
        /// it.
        /// </summary>
        [EnumMember]
        Voltage,

        [EnumMember]
        Current,

        [EnumMember]
        Period,

        [EnumMember]
        Percentage,

        [EnumMember]
        Frequency,

        [EnumMember]
        RealPower,

        [EnumMember]
        ReactivePower,

        [EnumMember]
        ApparentPower,

        [EnumMember]
        Angle,

        [EnumMember]
        Unitless,

        [EnumMember]
        Flicker,

        [EnumMember]
        PowerFactor,

        [EnumMember]
        Temperature,

        [EnumMember]
        Energy,

        [EnumMember]
        Data,

        [EnumMember]
        ChargeCapacity,

        [EnumMember]
        Distance,

        [EnumMember]
        VoltAmpereHour,

        [EnumMember]
        VAReactiveHour,

        [EnumMember]
        Decibel,

        [EnumMember]
        DecibelMilliwatt,

        [EnumMember]
        Litre,

        [EnumMember]
        HertzPerSec
    }
}
