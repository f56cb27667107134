/*
 * Data contract carrying total, free and used disk space as three long values; nothing here checks
 * that used plus free equals total.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

[Serializable()]
[DataContract]
[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "InvertIf")]
[SuppressMessage("ReSharper", "CheckNamespace")]
public class DiskInfo
{
    [DataMember]
    public long TotalSpace { get; set; }
    [DataMember]
    public long FreeSpace { get; set; }
    [DataMember]
    public long UsedSpace { get; set; }
}
