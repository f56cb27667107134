/*
 * Holds one power-quality event record for serialization: timestamp, meter point and monitor ids,
 * event type, completion flag, and optional start, duration and readings.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

[Serializable]
[DataContract]
public class RawEvent
{
    [DataMember]
    public DateTime Timestamp { get; set; }
    [DataMember]
    public int MeterPointId { get; set; }
    [DataMember]
    public int MonitorId { get; set; }
    [DataMember]
    public bool Completed { get; set; }
    [DataMember]
    public PQEventTypes EventType { get; set; }
    /// <summary>
    /// Nullable, like the fields below, so these values can stay unset; nothing here ties them to
    /// Completed.
    /// </summary>
    [DataMember]
    public DateTime? StartTimestamp { get; set; }
    [DataMember]
    public double? Duration { get; set; }
    [DataMember]
    public double? Min1 { get; set; }
    [DataMember]
    public double? Min2 { get; set; }
    [DataMember]
    public double? Min3 { get; set; }
    [DataMember]
    public double? Max1 { get; set; }
    [DataMember]
    public double? Max2 { get; set; }
    [DataMember]
    public double? Max3 { get; set; }
}
