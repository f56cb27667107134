using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class GraphData
    {
        [DataMember]
        public GraphNode Config { get; set; }

        /// <summary>
        /// Time-series points. Spectrum and phasor results travel in their own members.
        /// </summary>
        [DataMember]
        public List<GraphPoint> Content { get; set; }

        /// <summary>
        /// Used to contain spectrum content.
        /// </summary>
        [DataMember]
        public List<GraphHarmonicSpectrum> HarmonicSpectrumContent { get; set; }

        /// <summary>
        /// Used to contain phasor content.
        /// </summary>
        [DataMember]
        public GraphPhasor PhasorContent { get; set; }

        /// <summary>
        /// Gets or sets whether or not truncation of the results
        /// set has occurred because the number of results rows
        /// exceed a preset limit. A real result is the union of
        /// a content entry and a harmonic spectrum content
        /// entry as a harmonic spectrum row will only have a beginning
        /// timestamp but will have an ending timestamp of +30 minutes
        /// or some such duration (depending upon mode etc.).
        /// </summary>
        [DataMember]
        public bool ResultsTruncated { get; set; }
    }
}
