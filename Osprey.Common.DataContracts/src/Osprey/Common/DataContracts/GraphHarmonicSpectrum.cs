/*
 * Holds one harmonic's values for four channels at a UTC timestamp; the local time is computed on
 * read and is not serialized.
 */
namespace Osprey.Common.DataContracts;

using System;
using System.Runtime.Serialization;

[Serializable]
[DataContract]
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
    public DateTime TimestampUTC { get; set; }

    /// <summary>
    /// Recomputed from the current local time zone on each access.
    /// </summary>
    public DateTime TimestampLocal => TimestampUTC.ToLocalTime();
}
