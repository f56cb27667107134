/*
 * Carries one monitored event span as a data contract: the event type and the monitor, each as an
 * id and a display text, plus the start time and a duration.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class MeterMonitorActiveSpan
    {
        [DataMember]
        public int EventTypeID { get; set; }
        [DataMember]
        public int MonitorID { get; set; }
        [DataMember]
        public string EventTypeName { get; set; }
        [DataMember]
        public string MonitorDescription { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public TimeSpan Duration { get; set; }
    }
}
