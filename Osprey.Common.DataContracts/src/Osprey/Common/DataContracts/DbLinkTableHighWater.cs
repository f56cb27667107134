/*
 * Pairs a table name with a long high-water value, both as public fields with no checks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts;

[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "InvertIf")]
[SuppressMessage("ReSharper", "CheckNamespace")]
[Serializable()]
public class DbLinkTableHighWater
{
    public string TableName;
    public long Highwater;
}
