/*
 * Serializable energy totals for one reading: Wh, VAh and VARh, with the sample count and
 * timestamp they cover.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class BillingReading
    {
        [DataMember]
        public double Wh { get; set; }

        [DataMember]
        public double VAh { get; set; }

        [DataMember]
        public double VARh { get; set; }

        [DataMember]
        public long SampleCount { get; set; }

        [DataMember]
        public DateTime Timestamp { get; set; }
    }
}
