/*
 * Settings for a timed recording: an optional UTC start, a duration, an interval and a repetition
 * count, plus flags that choose which kinds of data are stored. The class holds values only and
 * checks none of them.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class TimerConfig
    {
        [DataMember]
        public DateTime? StartTimeUtc { get; set; }
        [DataMember]
        public int Duration { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public int Repetitions { get; set; }
        [DataMember]
        public bool StoreWaves { get; set; }
        [DataMember]
        public bool StoreCycles { get; set; }
        [DataMember]
        public bool StoreRms { get; set; }
        [DataMember]
        public bool StoreHarmonics { get; set; }
    }
}
