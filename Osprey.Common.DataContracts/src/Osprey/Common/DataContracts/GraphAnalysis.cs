/*
 * Shapes graph payloads: GraphData pairs a config node with point, harmonic spectrum or phasor
 * content and a truncation flag, while each GraphPoint stores a UTC sample and derives local time
 * on read.
 */
namespace Osprey.Common.DataContracts;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Framework;

[Serializable]
[DataContract]
public class GraphData
{
    [DataMember]
    public GraphNode? Config { get; set; }

    [DataMember]
    public List<GraphPoint>? Content { get; set; }

    [DataMember]
    public List<GraphHarmonicSpectrum>? HarmonicSpectrumContent { get; set; }

    [DataMember]
    public GraphPhasor? PhasorContent { get; set; }

    [DataMember]
    public bool ResultsTruncated { get; set; }
}

[Serializable]
[DataContract]
public class GraphPoint
{
    public GraphPoint()
    {
    }

    public GraphPoint(DateTime timestampUtc, double value)
    {
        TimestampUTC = timestampUtc;
        Value = value;

        // Only this overload writes the sample to the console, in local time; the ticks overload
        // does not.
        Console.WriteLine(@"{0} {1}", TimestampLocal.ToString("yyyy-MM-dd HH:mm:ss.fffffff"), Value);
    }

    public GraphPoint(long ticks, double value)
    {
        // Ticks are marked UTC so that TimestampLocal's ToLocalTime call shifts them to local
        // time.
        TimestampUTC = new DateTime(ticks, DateTimeKind.Utc);
        Value = value;
    }

    [DataMember]
    public DateTime TimestampUTC { get; set; }

    public DateTime TimestampLocal => TimestampUTC.ToLocalTime();


    [DataMember]
    public double Value { get; set; }

    /// <summary>
    /// Not a data member, so it is not serialized and comes back as 0 after a round trip.
    /// </summary>
    public double RelativeTime { get; set; }
}

public class GraphAnalysisFunction
{
    public string? Name;
    public string? FunctionBody;
    public GraphNode[]? Arguments;
    public GraphNode? Result;
}
