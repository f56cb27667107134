/*
 * Carries one set of readings taken at a UTC timestamp: frequency, four VrmsPerc values, four
 * currents, and total P and Q. Each reading is nullable, so a missing one travels as null.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class SixthCycleDataPoint
    {
        [DataMember]
        public DateTime MeasurementTimestampUtc { get; set; }
        /// <summary>
        /// Computed on each read from the UTC value using this machine's local time zone and not
        /// serialized, so each end sees it in its own zone.
        /// </summary>
        public DateTime MeasurementTimestampLocal { get { return MeasurementTimestampUtc.ToLocalTime(); } }

        [DataMember]
        public float? Freq { get; set; }
        [DataMember]
        public float? VrmsPerc1 { get; set; }
        [DataMember]
        public float? VrmsPerc2 { get; set; }
        [DataMember]
        public float? VrmsPerc3 { get; set; }
        [DataMember]
        public float? VrmsPerc4 { get; set; }
        [DataMember]
        public float? Irms1 { get; set; }
        [DataMember]
        public float? Irms2 { get; set; }
        [DataMember]
        public float? Irms3 { get; set; }
        [DataMember]
        public float? Irms4 { get; set; }
        [DataMember]
        public float? Ptotal { get; set; }
        [DataMember]
        public float? Qtotal { get; set; }
    }
}
