/*
 * Containers for graph query results. GraphData pairs a GraphNode configuration with any of three
 * content shapes: time-stamped value points, harmonic spectrum rows with four channels, or phasor
 * series. It also flags truncated results. Timestamps are stored as UTC, and each Local property
 * converts them on read. GraphAnalysisFunction is a plain holder of a name, a body, argument nodes
 * and a result node, with no contract attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{            
    [DataContract]
    [Serializable]
    public class GraphData
    {
        [DataMember]
        public GraphNode Config { get; set; }
        [DataMember]
        public List<GraphPoint> Content { get; set; }
        [DataMember]
        public List<GraphHarmonicSpectrum> HarmonicSpectrumContent { get; set; }
        [DataMember]
        public GraphPhasor PhasorContent { get; set; }

        [DataMember]
        public bool ResultsTruncated { get; set; }
    }


    [DataContract]
    [Serializable]
    public class GraphPoint
    {
        public GraphPoint()
        {}

        /// <summary>
        /// Points built this way are also written to the console with their local time and value,
        /// and the ticks constructor does not do this. The DateTime keeps the Kind it was passed
        /// with, which affects TimestampLocal.
        /// </summary>
        public GraphPoint(System.DateTime timestampUtc, double value)
        {
            TimestampUTC = timestampUtc;
            Value = value;
            Console.WriteLine("{0} {1}", TimestampLocal.ToString("yyyy-MM-dd HH:mm:ss.fffffff"), Value);
        }

        public GraphPoint(long ticks, double value)
        {
            // Tagged as UTC so that TimestampLocal always shifts the value by the machine's
            // offset.
            TimestampUTC = new System.DateTime(ticks, System.DateTimeKind.Utc);
            Value = value;
        }

        [DataMember]
        public System.DateTime TimestampUTC { get; set; }

        public System.DateTime TimestampLocal
        {
            get
            {
                return TimestampUTC.ToLocalTime();
            }
        }

        [DataMember]
        public double Value { get; set; }

        /// <summary>
        /// Not a DataMember, so data contract serialization does not carry it.
        /// </summary>
        public double RelativeTime { get; set; }
    }


    public class GraphAnalysisFunction
    {
        public string Name;
        public string FunctionBody;
        public GraphNode[] Arguments;
        public GraphNode Result;
    }   


    [DataContract]
    [Serializable]
    public class GraphHarmonicSpectrum
    {
        [DataMember]
        public float HarmonicNumber { get; set; }

        [DataMember]
        public double Channel1 { get; set; }

        [DataMember]
        public double Channel2 { get; set; }

        [DataMember]
        public double Channel3 { get; set; }

        [DataMember]
        public double Channel4 { get; set; }

        [DataMember]
        public System.DateTime TimestampUTC { get; set; }

        public System.DateTime TimestampLocal
        {
            get
            {
                return TimestampUTC.ToLocalTime();
            }
        }
    }

    [DataContract]
    [Serializable]
    public class GraphPhasor
    {
        [DataMember]
        public List<string> PhasorColumns { get; set; }
        [DataMember]
        public PhasorType PhasorType { get; set; }
        [DataMember]
        public Dictionary<string, List<Double>> Data { get; set; }
        [DataMember]
        public List<System.DateTime> TimestampsUTC { get; set; }

        public List<System.DateTime> TimestampsLocal
        {
            get
            {
                // Builds a new list on each read, with one local time per UTC entry in the same
                // order. Edits to that list do not reach TimestampsUTC.
                List<System.DateTime> timestampsLocal = new List<DateTime>();
                TimestampsUTC.ForEach(t =>
                    {
                        timestampsLocal.Add(t.ToLocalTime());
                    });
                return timestampsLocal;
            }

        }

        /// <summary>
        /// Has no DataMember, so it is not carried when the phasor is serialized as a data
        /// contract.
        /// </summary>
        public GraphNode Config { get; set; }
    }
}
