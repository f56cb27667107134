using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Represents MeterMonitor that was active in a given measurement day.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MeterMonitorActiveSpan
    {
        /// <summary>
        /// Gets the event type identifier.
        /// </summary>
        /// <value>
        /// The event type identifier.
        /// </value>
        [DataMember]
        public int EventTypeID { get; set; }

        /// <summary>
        /// Gets the monitor identifier.
        /// </summary>
        /// <value>
        /// The monitor identifier.
        /// </value>
        [DataMember]
        public int MonitorID { get; set; }

        /// <summary>
        /// Gets the name of the event type.
        /// </summary>
        /// <value>
        /// The name of the event type.
        /// </value>
        [DataMember]
        public string EventTypeName { get; set; }

        /// <summary>
        /// Gets the monitor description.
        /// </summary>
        /// <value>
        /// The monitor description.
        /// </value>
        [DataMember]
        public string MonitorDescription { get; set; }

        /// <summary>
        /// Gets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        [DataMember]
        public TimeSpan Duration { get; set; }
    }
}
