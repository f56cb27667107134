/*
 * Holds six serializable settings: a usage-percentage limit, a minimum free megabyte amount, a
 * check interval in seconds, a deletion scope flag, and a memory-full event switch with its
 * threshold. ToString writes all six values out as name=value pairs.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public class SpaceReclaimerSettings
    {
        [DataMember]
        public int MaxUsagePercentage { get; set; }

        [DataMember]
        public int MinFreeMegaBytes { get; set; }

        [DataMember]
        public int CheckPeriodSeconds { get; set; }

        [DataMember]
        public bool DeleteCurrentMeterpointsOnly { get; set; }

        [DataMember]
        public bool EnableMemFullEvents { get; set; }

        [DataMember]
        public int MemEventThreshold { get; set; }

        public override string ToString()
        {
            return string.Format("MaxUsagePercentage={0};MinFreeMegaBytes={1};CheckPeriodSeconds={2};DeleteCurrentMeterpointsOnly={3};EnableMemFullEvents={4},MemEventThreshold={5}",
                    MaxUsagePercentage, MinFreeMegaBytes, CheckPeriodSeconds, DeleteCurrentMeterpointsOnly, EnableMemFullEvents, MemEventThreshold);

        }
    }
}
