/*
 * One trend row, made of a UTC timestamp and nullable decimal values, with a local-time view that
 * is computed on read and not serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class TrendDataSample
    {
        [DataMember]
        public DateTime TimestampUtc { get; set; }

        public DateTime TimestampLocal
        {
            get { return TimestampUtc.ToLocalTime(); }
        }

        [DataMember]
        public decimal?[] Data { get; set; }
    }
}
