using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// EnumMember attributes on each band and implicit values from High 0, so position sets each band's
    /// value.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum PhasorBands
    {
        [EnumMember]
        High,

        [EnumMember]
        Mid,

        [EnumMember]
        Low,

        [EnumMember]
        SynchroPhasor,

        [EnumMember]
        FCAS
    }
}
