/*
 * Serializable data contract giving a disk's total, free and used space as three independently set
 * long values.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class DiskInfo
    {
        [DataMember]
        public long TotalSpace { get; set;}

        [DataMember]
        public long FreeSpace { get; set; }

        [DataMember]
        public long UsedSpace { get; set; }
    }
}
