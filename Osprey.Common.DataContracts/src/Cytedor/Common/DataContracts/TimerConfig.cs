/*
 * Holds a timer's schedule (optional UTC start, duration, interval, repetitions) and flags for
 * which kinds of data it stores, all as serializable data members.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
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

        [DataMember]
        public bool StoreHyperWaves { get; set; }
    }
}
