/*
 * Carries one reading as three public fields, each marked as a data member so data contract
 * serialization includes it.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// One telemetry reading. ChannelID matches TelemetryChannel.Id.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class TelemetryChannelData
    {
        /// <summary>
        /// Nothing here fixes the DateTime kind, so the timestamp may be UTC or local.
        /// </summary>
        [DataMember]
        public DateTime Timestamp;

        [DataMember]
        public int ChannelID;

        [DataMember]
        public double Value;
    }
}
