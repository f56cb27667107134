using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Implicit values from Unknown 0; later members shift if one is inserted, so add only at the
    /// end.
    /// </summary>
    [DataContract]
    public enum MonitorParameterTypes
    {
        [EnumMember]
        Unknown = 0,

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
        HertzPerSec,

        /// <summary>A value relative to the declared voltage.</summary>
        [EnumMember]
        Differential,

        /// <summary>A timestamp (the time column of an export).</summary>
        [EnumMember]
        Time,

        /// <summary>A data rate (bytes per second); scaled by powers of 1024 (Osprey.Light.Reports UnitScaler).</summary>
        [EnumMember]
        InformationRate,

        /// <summary>A waveform capture (sent to current meters only, Osprey.Light.Services MeterPointService).</summary>
        [EnumMember]
        Waveform
    }
}
