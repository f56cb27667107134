/*
 * Records which monitor fired on which meter point, and when. Equality and hashing use only the
 * two ids, so a set or dictionary keeps one entry per monitor and meter point pair.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class TriggeredMonitor
    {
        #region Fields and Properties

        [DataMember]
        public int MeterPointId;
        [DataMember]
        public int MonitorId;

        [DataMember]
        public string MeterPointName;
        [DataMember]
        public DateTime Timestamp;

        #endregion

        #region Methods
        /// <summary>
        /// Override Equals function
        /// </summary>
        public override bool Equals(object obj)
        {
            // The object parameter makes this a reference check, a quick path for the same
            // instance.
            if (this == obj)
                return true;

            TriggeredMonitor item = obj as TriggeredMonitor;
            if (item == null)
                return false;

            // MeterPointName and Timestamp are ignored, so the same pair triggered at different
            // times compares equal.
            return MeterPointId == item.MeterPointId && 
                MonitorId == item.MonitorId;
        }

        /// <summary>
        /// Override GetHashCode
        /// </summary>
        public override int GetHashCode()
        {
            // Int hashes are the values themselves, so swapped ids collide: (1,2) and (2,1) both
            // give 3.
            return MeterPointId.GetHashCode() ^ MonitorId.GetHashCode();
        }
        #endregion
    }
}
