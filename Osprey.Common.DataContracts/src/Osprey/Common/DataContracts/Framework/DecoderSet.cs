namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections.Generic;

/// <summary>
/// Holds one decoder per decoder type, under the key that names the set.
/// </summary>
[Serializable]
public class DecoderSet : Dictionary<BlobDecoderTypes, BlobDecoder>
{
    /// <summary>
    /// Private setter, so the key is fixed once the set is created.
    /// </summary>
    public string DecoderSetKey { get; private set; }

    /// <summary>
    /// Needed for JSON when there's a non default constructor.
    /// </summary>
    private DecoderSet()
    {
    }

    public DecoderSet(string decoderSetKey)
    {
        this.DecoderSetKey = decoderSetKey;
    }
}
