/*
 * Records that the trend table with the given id has data starting at StartDate and lasting for
 * Duration; the class holds values only.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class TrendDataAvailableSpan
    {
        [DataMember]
        public int TrendParameterTableID { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public TimeSpan Duration { get; set; }
    }
}
