/*
 * Data contract for one Android app, carrying its package name, an index, raw icon bytes and a
 * display label as serialized members.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class AndroidApp
    {
        [DataMember]
        public string PackageName { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public byte[] Icon { get; set; }

        [DataMember]
        public string Label { get; set; }
    }
}
