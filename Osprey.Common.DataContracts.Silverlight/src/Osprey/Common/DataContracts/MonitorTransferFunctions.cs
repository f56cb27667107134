/*
 * Signal transfer functions for a monitor, covering filters and IEC sliding references, numbered
 * from None at 1.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MonitorTransferFunctions
    {
        [EnumMember]
        None = 1,

        /// <summary>
        /// The following members count up implicitly, so HighPassFilter is 2 and RapidVoltageChange
        /// is 10.
        /// </summary>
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
        RapidVoltageChange
    }
}
