/*
 * Reports that a monitor fired at a meter point, with the point's name and a timestamp; its
 * identity is only the pair of meter point id and monitor id.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    // ReSharper disable once InconsistentNaming
    public class TriggeredMonitor
    {
        // ReSharper disable InconsistentNaming
        [DataMember]
        public int MeterPointId;
        // ReSharper restore InconsistentNaming

        [DataMember]
        public int MonitorId;

        [DataMember]
        public string MeterPointName;

        [DataMember]
        public DateTime Timestamp;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            var other = obj as TriggeredMonitor;
            if (other == null)
                return false;

            // Name and Timestamp are ignored, so two reports of the same monitor at the same point
            // but at different times are equal and collapse into one entry in a hash set.
            return (MeterPointId == other.MeterPointId && MonitorId == other.MonitorId);
        }

        public override int GetHashCode()
        {
            // XOR of the two ids is consistent with Equals; pairs 1,2 and 2,1 share hash 3, but
            // Equals still tells them apart.
            return MeterPointId.GetHashCode() ^ MonitorId.GetHashCode();
        }
    }
}
