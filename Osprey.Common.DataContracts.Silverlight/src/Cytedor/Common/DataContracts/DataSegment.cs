using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// A recorded segment of data for one meter and metering configuration, starting at
    /// TimestampUtc.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DataSegment
    {
        [DataMember]
        public int Id { get; set; } //UID of the DataSegment

        [DataMember]
        public DateTime TimestampUtc { get; set; }//Start time of the Segment

        public DateTime TimestampLocal
        {
            get
            {
                return TimeZoneHelper.ToLocalTimeZone(TimestampUtc);
            }
        }        

        [DataMember]
        public string MeterSerialNumber { get; set; } //Meter serial number

        [DataMember]
        public int MeteringConfigId { get; set; } //Metering Config Id

        /// <summary>
        /// Not serialized and never derived from TimestampUtc; it holds whatever the caller
        /// assigns.
        /// </summary>
        public DateTime EndTimestampLocal { get; set; }
    }
}
