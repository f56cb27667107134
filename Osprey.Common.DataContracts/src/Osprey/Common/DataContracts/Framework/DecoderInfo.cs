namespace Osprey.Common.DataContracts.Framework;

using System;

/// <summary>
/// Information about decoders defined as defaults on a hardware type or hardware variant
/// </summary>
[Serializable]
public class DecoderInfo
{
    /// <summary>
    /// Selects which decoder of the set this entry describes.
    /// </summary>
    public BlobDecoderTypes BlobDecoderType;

    public string BlobDecoderKey;
}
