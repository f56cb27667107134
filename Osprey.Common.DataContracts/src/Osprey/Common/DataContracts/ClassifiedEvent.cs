/*
 * Carries one classified power-quality event as a serializable data contract: meter and
 * meter-point identity, the monitor and event type, measured extremes, and pre/post start and stop
 * timestamps. StartTimestampUtc is not stored but computed from Duration and
 * MeasurementTimestampUtc, or taken from PreStartTimestampUtc, and the Local properties have no
 * DataMember attribute, so only the UTC values travel.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// A classified power-quality event; stored timestamps are UTC and the Local variants convert
    /// on each read.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ClassifiedEvent
    {
        private const int TimerMonitorId = 57;

        /// <summary>
        /// StartTimestampUtc reads this as seconds; null makes it fall back to
        /// PreStartTimestampUtc.
        /// </summary>
        [DataMember]
        public double? Duration { get; set; }

        public DateTime? StartTimestampUtc
        {
            // TicksPerMillisecond / 1000 is 10 ticks per microsecond, so a Duration of 0.5 gives
            // 500000 microseconds, 5000000 ticks, half a second before MeasurementTimestampUtc.
            // The cast to long drops any fraction of a microsecond.
            get
            {
                // With a Duration the start is worked back from the measurement time; otherwise
                // PreStartTimestampUtc is used as is.
                return (Duration == null)
                    ? PreStartTimestampUtc
                    : MeasurementTimestampUtc.AddTicks((TimeSpan.TicksPerMillisecond / 1000)*(long)-(Duration * 1e+6).Value);
            }
        }

        /// <summary>
        /// Null whenever StartTimestampUtc is null.
        /// </summary>
        public DateTime? StartTimestampLocal => StartTimestampUtc?.ToLocalTime();

        [DataMember]
        public DateTime MeasurementTimestampUtc { get; set; }

        /// <summary>
        /// ToLocalTime treats an Unspecified kind as UTC, so a value whose kind was lost still
        /// converts. A value already marked Local comes back unchanged.
        /// </summary>
        public DateTime MeasurementTimestampLocal => MeasurementTimestampUtc.ToLocalTime();

        [DataMember]
        public DateTime? PreStartTimestampUtc { get; set; }

        [DataMember]
        public DateTime? PostStartTimestampUtc { get; set; }

        [DataMember]
        public DateTime? PreStopTimestampUtc { get; set; }

        [DataMember]
        public DateTime? PostStopTimestampUtc { get; set; }

        [DataMember]
        public bool? StartStopWindowOverlap { get; set; }

        [DataMember]
        public int MeteringConfigId { get; set; }

        [DataMember]
        public int MeterMonitorId { get; set; }

        [DataMember]
        public int MeterId { get; set; }

        [DataMember]
        public string MeterSerialNumber { get; set; }

        [DataMember]
        public int MeterPointId { get; set; }

        [DataMember]
        public string MeterPointName { get; set; }

        [DataMember]
        public double? Minimum1 { get; set; }

        [DataMember]
        public double? Maximum1 { get; set; }

        [DataMember]
        public bool? IsUpperThresholdExceeded { get; set; }

        [DataMember]
        public double? ResidualVoltage { get; set; }

        [DataMember]
        public int MonitorId { get; set; }

        [DataMember]
        public PQEventTypes EventType { get; set; }

        [DataMember]
        public string EventClass { get; set; }

        [DataMember]
        public string EventClassName { get; set; }

        [DataMember]
        public string NetworkClass { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool HasCurrent { get; set; }
    }
}
