using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// No EnumMember attributes and implicit values from High 0, so position sets each band's
    /// value.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum PhasorBands
    {
        High,

        Mid,

        Low,

        SynchroPhasor,

        FCAS
    }
}
