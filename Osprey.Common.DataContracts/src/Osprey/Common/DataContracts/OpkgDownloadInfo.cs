/*
 * Serializable download descriptor kept in public fields: identifier, byte length and MD5 hash.
 */
using System;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    public class OpkgDownloadInfo
    {
        public string Id;
        public long Length;
        public string MD5Hash;
    }
}
