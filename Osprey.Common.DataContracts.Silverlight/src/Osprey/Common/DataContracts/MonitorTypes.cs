/*
 * Monitor kinds as a data contract, numbered from Cycle at 1, so the default 0 names no member.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MonitorTypes
    {
        [EnumMember]
        Cycle = 1,

        /// <summary>
        /// Implicit numbering continues from 1, so Signal is 2 and System is 13.
        /// </summary>
        [EnumMember]
        Signal,

        [EnumMember]
        Trend,

        [EnumMember]
        ThreePhase,

        [EnumMember]
        Spike,

        [EnumMember]
        Timer,

        [EnumMember]
        Block,

        [EnumMember]
        XTrigger,

        [EnumMember]
        MainsSignalling,

        [EnumMember]
        DigitalIO,

        [EnumMember]
        RapidVoltageChange,

        [EnumMember]
        BlockHarm,

        [EnumMember]
        System,
    }
}
