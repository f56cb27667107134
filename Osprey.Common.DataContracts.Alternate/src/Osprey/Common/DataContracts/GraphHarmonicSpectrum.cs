using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Data contract used to expose harmonic specturm data in a series of GraphNode objects.
    /// </summary>
    [DataContract, Serializable]
    public class GraphHarmonicSpectrum
    {
        /// <summary>
        /// Gets or sets the harmonic number.
        /// </summary>
        [DataMember]
        public float HarmonicNumber { get; set; }

        /// <summary>
        /// Gets or sets the channel1.
        /// </summary>
        [DataMember]
        public double Channel1 { get; set; }

        /// <summary>
        /// Gets or sets the channel2.
        /// </summary>
        [DataMember]
        public double Channel2 { get; set; }

        /// <summary>
        /// Gets or sets the channel3.
        /// </summary>
        [DataMember]
        public double Channel3 { get; set; }

        /// <summary>
        /// Gets or sets the channel4.
        /// </summary>
        [DataMember]
        public double Channel4 { get; set; }

        /// <summary>
        /// Gets or sets the timestamp UTC.
        /// </summary>
        [DataMember]
        public DateTime TimestampUTC { get; set; }

        /// <summary>
        /// Derived from TimestampUTC on each read and not serialized.
        /// </summary>
        public DateTime TimestampLocal
        {
            get { return TimestampUTC.ToLocalTime(); }
        }
    }
}
