/*
 * One trend sample: a UTC timestamp and a row of nullable decimal values.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class TrendDataSample
    {
        [DataMember]
        public DateTime TimestampUtc { get; set; }

        /// <summary>
        /// Not serialized; computed with DateTime.ToLocalTime, which uses the machine's time zone.
        /// </summary>
        public DateTime TimestampLocal { get { return TimestampUtc.ToLocalTime(); } }

        [DataMember]
        public decimal?[] Data { get; set; }
    }
}
