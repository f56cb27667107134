/*
 * Describes one segment tied to a meter serial number and a metering config id, with a serialized
 * UTC timestamp and a local-time view of it.
 */
#nullable disable
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System;
using System.Runtime.Serialization;
using System.Xml.Schema;

namespace Osprey.Common.DataContracts;

[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "InvertIf")]
[SuppressMessage("ReSharper", "CheckNamespace")]
[SuppressMessage("ReSharper", "CheckNamespace")]
[System.SerializableAttribute()]
[System.Runtime.Serialization.DataContractAttribute()]
public class DataSegment
{

    [DataMember]
    public int Id { get; set; }
    [DataMember]
    public DateTime TimestampUtc { get; set; }
    /// <summary>
    /// Not a DataMember, so it is left out of the data contract; it converts TimestampUtc through
    /// TimeZoneHelper on every read.
    /// </summary>
    public DateTime TimestampLocal { get
        {
            return TimeZoneHelper.ToLocalTimeZone(TimestampUtc);
        }
    }
    [DataMember]
    public string MeterSerialNumber { get; set; }
    [DataMember]
    public int MeteringConfigId { get; set; }
    /// <summary>
    /// Settable and not marked DataMember, so it is left out of the data contract and is not
    /// derived from TimestampUtc.
    /// </summary>
    public DateTime EndTimestampLocal { get; set; }
}
