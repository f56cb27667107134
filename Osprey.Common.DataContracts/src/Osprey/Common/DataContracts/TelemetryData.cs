/*
 * Carries a batch of telemetry channel entries with a high-water mark, database identifier and
 * remaining-row count, serializable by data-contract and binary serializers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    [Serializable]
    public class TelemetryData
    {
        [DataMember]
        public int HighwaterMark = 0;

        [DataMember]
        public Guid DatabaseId;

        /// <summary>
        /// Starts empty for new instances, but DataContractSerializer skips initializers, so a
        /// deserialized payload lacking this member leaves it null.
        /// </summary>
        [DataMember]
        public List<TelemetryChannelData> Data = new List<TelemetryChannelData>();

        [DataMember]
        public int TelemetryRowsRemaining;
    }
}
