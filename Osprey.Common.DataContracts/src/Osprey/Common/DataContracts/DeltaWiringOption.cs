/*
 * Data contract pairing an integer Id with a Name; both are marked DataMember, so both are
 * included when the contract is serialized.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Osprey.Common.DataContracts;

[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "InvertIf")]
[SuppressMessage("ReSharper", "CheckNamespace")]
[DataContract]
public class DeltaWiringOption
{
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }
}
