/*
 * Describes a data segment by id, UTC timestamp, meter serial number and metering configuration
 * id, with a local-time view computed on each read.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// A structure that contains minimal details about a data segment.
    /// </summary>
    [DataContract, Serializable]
    public class DataSegment
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public DateTime TimestampUtc { get; set; }

        public DateTime TimestampLocal
        {
            get
            {
                return TimeZoneHelper.ToLocalTimeZone(TimestampUtc);
            }
        }

        [DataMember]
        public string MeterSerialNumber { get; set; }

        [DataMember]
        public int MeteringConfigId { get; set; }

        /// <summary>
        /// Lacks DataMember, so data-contract serialization leaves it at its default value.
        /// </summary>
        public DateTime EndTimestampLocal { get; set; }
    }
}
