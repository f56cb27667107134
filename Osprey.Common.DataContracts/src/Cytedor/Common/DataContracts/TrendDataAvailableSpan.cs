/*
 * Data contract tying a trend parameter table id to a start date and a duration.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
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
