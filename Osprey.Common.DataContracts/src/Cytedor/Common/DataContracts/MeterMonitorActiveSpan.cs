/*
 * Carries one active span of a meter monitor event as a serialisable data contract: the event type
 * and the monitor, each by id and display text, plus the start time and duration. It has no logic
 * of its own.
 */
using System;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [System.Runtime.Serialization.DataContract ()]
    public class MeterMonitorActiveSpan
    {
        [System.Runtime.Serialization.DataMember()]
        public int EventTypeID { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public int MonitorID { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public string EventTypeName { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public string MonitorDescription { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public DateTime StartDate { get; set; }
        [System.Runtime.Serialization.DataMember()]
        public TimeSpan Duration { get; set; }
    }
}
