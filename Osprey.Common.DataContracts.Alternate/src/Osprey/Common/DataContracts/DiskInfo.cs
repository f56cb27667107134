using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Information about the disk(s) on an instrument.
    /// </summary>
    [DataContract, Serializable]
    public class DiskInfo
    {
        /// <summary>
        /// Sizes come straight from the instrument. This type does not check that used plus free
        /// equals total.
        /// </summary>
        [DataMember]
        public long TotalSpace { get; set; }

        [DataMember]
        public long FreeSpace { get; set; }

        [DataMember]
        public long UsedSpace { get; set; }
    }
}
