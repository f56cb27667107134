/*
 * Describes one triggered monitor as a serializable contract, with equality based on the meter
 * point and monitor identifiers. Instances with different names or timestamps still match when
 * those two identifiers agree.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Simplified monitor information when performing a monitor query across all nodes
    /// </summary>
    [Serializable]
    [DataContract]
    public class TriggeredMonitor
    {
        [DataMember]
        public int MeterPointId;

        [DataMember]
        public int MonitorId;

        [DataMember]
        public string MeterPointName;

        [DataMember]
        public DateTime Timestamp;

        #region Overrides of Object

        /// <summary>
        /// Equal when both MeterPointId and MonitorId match. MeterPointName and Timestamp are never
        /// compared, so the same monitor reported twice with two different timestamps counts as
        /// one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (!(obj is TriggeredMonitor other))
                return false;

            return this.MeterPointId == other.MeterPointId
                   && this.MonitorId == other.MonitorId;
        }

        public override int GetHashCode()
        {
            return MeterPointId.GetHashCode() ^ MeterPointId.GetHashCode();
        }

        #endregion
    }
}
