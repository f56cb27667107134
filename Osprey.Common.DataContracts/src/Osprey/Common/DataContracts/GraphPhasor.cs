/*
 * Carries phasor series as value lists keyed by string, plus shared UTC timestamps whose local
 * times are built on demand.
 */
namespace Osprey.Common.DataContracts;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
[DataContract]
public class GraphPhasor
{
    [DataMember]
    public List<string>? PhasorColumns { get; set; }

    [DataMember]
    public PhasorType PhasorType { get; set; }

    [DataMember]
    public Dictionary<string, List<double>>? Data { get; set; }

    [DataMember]
    public List<DateTime>? TimestampsUTC { get; set; }

    public List<DateTime> TimestampsLocal
    {
        get
        {
            var timestampsLocal = new List<DateTime>();
            // Throws if TimestampsUTC is null; each call builds a new list, so changes to the
            // returned list are not kept.
            TimestampsUTC!.ForEach(t => timestampsLocal.Add(t.ToLocalTime()));

            return timestampsLocal;
        }
    }

    public GraphNode? Config { get; set; }

}
