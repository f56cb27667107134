/*
 * Data-contract record pairing a raw byte payload with a string decoder set key and a ScaleFactors
 * value; it holds no logic.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json;

namespace Osprey.Common.DataContracts.DataTables;

[Serializable, DataContract]
public class SynchroPhasorInfo
{
    [DataMember]
    public string DecoderSetKey { get; set; }
    [DataMember]
    public ScaleFactors ScaleFactors { get; set; }
    [DataMember]
    public byte[] Data { get; set; }
}
