/*
 * Groups time source choices for a meter gateway; each NTP and PTP option is nullable, so an unset
 * value stays distinct from 0 or false when serialized.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public class TimeSourceSettings
    {
        [DataMember]
        public MeterGatewayTimeSources TimeSource { get; set; }

        [DataMember]
        public int? MinNtpPolling { get; set; }

        [DataMember]
        public int? MaxNtpPolling { get; set; }

        [DataMember]
        public bool? TimeSourceAutoPtp { get; set; }

        [DataMember]
        public bool? PtpPreferredOverGps { get; set; }

        [DataMember]
        public PtpClockMode? PtpClockMode { get; set; }

        [DataMember]
        public bool? PtpMasterMode { get; set; }

    }
}
