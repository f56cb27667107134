namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections.Generic;

/// <summary>
/// Decoder set info for a hardware type or hardware variant
/// </summary>
[Serializable]
public class DecoderSetInfo : List<DecoderInfo>
{
    /// <summary>
    /// Marked obsolete; the set is described by the DecoderInfo items in the list.
    /// </summary>
    [Obsolete]
    public string DecoderSetKey;
}
