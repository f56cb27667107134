/*
 * Transfer functions are numbered implicitly from None at 1. That makes IEC1MinSlidingReference 5,
 * BandStopFilter 6 and RapidVoltageChange 10, and each member is a data-contract member.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public enum MonitorTransferFunctions
    {
        [EnumMember]
        None = 1,

        [EnumMember]
        HighPassFilter,

        [EnumMember]
        LowPassFilter,

        [EnumMember]
        BandPassFilter,

        [EnumMember]
        IEC1MinSlidingReference,

        [EnumMember]
        BandStopFilter,

        [EnumMember]
        CustomFilter,

        [EnumMember]
        IEC3SecRapidSlidingReference,

        [EnumMember]
        IEC30SecRapidSlidingReference,

        [EnumMember]
        RapidVoltageChange,
    }
}
