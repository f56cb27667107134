using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Classified event dates.
    /// </summary>
    [DataContract, Serializable]
    public class ClassifiedEvent
    {
        private const int TimerMonitorId = 57;

        /// <summary>
        /// Seconds from the event start to MeasurementTimestampUtc; null makes StartTimestampUtc
        /// fall back to PreStartTimestampUtc.
        /// </summary>
        [DataMember]
        public double? Duration { get; set; }

        /// <summary>
        /// Gets the start timestamp.
        /// <remarks>
        /// VP metering entities stop at a declared voltage level
        /// and include a pre-stop time of typically 30 seconds.
        /// The duration it measures is the time from this timestamp
        /// to the measurement timestamp but we include the entire pre-window
        /// in the calculation to arrive at the entire start to end duration.
        /// </remarks>
        /// </summary>
        public DateTime? StartTimestampUtc
        {
            get
            {
                // With no Duration, the pre-start window timestamp is used as the start instead.
                if (Duration == null)
                    return PreStartTimestampUtc;
                // Duration is in seconds: times 1,000,000 gives microseconds, times 10 gives 100
                // ns ticks, negated to step back. For example, 30 s gives 300,000,000 ticks before
                // MeasurementTimestampUtc. The cast to long drops anything below a microsecond.
                return MeasurementTimestampUtc.AddTicks(10 * (long)(-Duration.Value * 1000000.0));
            }
        }

        /// <summary>
        /// Gets the start timestamp local time.
        /// </summary>
        public DateTime? StartTimestampLocal
        {
            get
            {
                // Null whenever StartTimestampUtc is null, so local and UTC start are either both
                // present or both absent.
                return StartTimestampUtc == null ? (DateTime?)null : StartTimestampUtc.Value.ToLocalTime();
            }
        }

        /// <summary>
        /// Gets or sets the measurement timestamp.
        /// </summary>
        /// <value>The measurement timestamp.</value>
        [DataMember]
        public DateTime MeasurementTimestampUtc { get; set; }

        /// <summary>
        /// Gets the measurement timestamp local time.
        /// </summary>
        public DateTime MeasurementTimestampLocal
        {
            get
            {
                return MeasurementTimestampUtc.ToLocalTime();
            }
        }

        /// <summary>
        /// Gets or sets the pre start timestamp.
        /// </summary>
        /// <value>The pre start timestamp.</value>
        [DataMember]
        public DateTime? PreStartTimestampUtc { get; set; }

        /// <summary>
        /// Gets or sets the post start timestamp.
        /// </summary>
        /// <value>The post start timestamp.</value>
        [DataMember]
        public DateTime? PostStartTimestampUtc { get; set; }

        /// <summary>
        /// Gets or sets the pre stop timestamp.
        /// </summary>
        /// <value>The pre stop timestamp.</value>
        [DataMember]
        public DateTime? PreStopTimestampUtc { get; set; }

        /// <summary>
        /// Gets or sets the post stop timestamp.
        /// </summary>
        /// <value>The post stop timestamp.</value>
        [DataMember]
        public DateTime? PostStopTimestampUtc { get; set; }

        /// <summary>
        /// Will be true if the results of a recursive search overlap with the original search
        /// (for example, a recursive search will combine two adjacent non-simultaneous trigger
        /// windows into one event that may overlap with an event that the original search
        /// may have retrieved).
        /// When this value is true, the StartTimestampUtc field is meaningless and should not be displayed.
        /// </summary>
        [DataMember]
        public bool? StartStopWindowOverlap { get; set; }

        /// <summary>
        /// Gets or sets the metering config id.
        /// </summary>
        /// <value>The metering config id.</value>
        [DataMember]
        public int MeteringConfigId { get; set; }

        /// <summary>
        /// Gets or sets the meter monitor id.
        /// </summary>
        /// <value>The meter monitor id.</value>
        [DataMember]
        public int MeterMonitorId { get; set; }

        /// <summary>
        /// Gets or sets the meter id.
        /// </summary>
        /// <value>The meter id.</value>
        [DataMember]
        public int MeterId { get; set; }

        /// <summary>
        /// Gets or sets the meter serial number.
        /// </summary>
        /// <value>The meter serial number.</value>
        [DataMember]
        public string MeterSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the meter point id.
        /// </summary>
        /// <value>The meter point id.</value>
        [DataMember]
        public int MeterPointId { get; set; }

        /// <summary>
        /// Gets or sets the name of the meter point.
        /// </summary>
        /// <value>The name of the meter point.</value>
        [DataMember]
        public string MeterPointName { get; set; }

        /// <summary>
        /// Gets or sets the min.
        /// </summary>
        /// <value>The min.</value>
        [DataMember]
        public double? Minimum1 { get; set; }

        /// <summary>
        /// Gets or sets the max.
        /// </summary>
        /// <value>The max.</value>
        [DataMember]
        public double? Maximum1 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has exceeded threshold.
        /// </summary>
        /// <value><c>true</c> if this instance has exceeded threshold; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool? IsUpperThresholdExceeded { get; set; }

        /// <summary>
        /// Residual voltage for swell events
        /// </summary>
        [DataMember]
        public double? ResidualVoltage { get; set; }

        /// <summary>
        /// Gets or sets the id of the class of power quality event (sag, fast rms...)
        /// </summary>
        [DataMember]
        public int MonitorId { get; set; }

        /// <summary>
        /// Gets or sets the type of the event.
        /// </summary>
        [DataMember]
        public PQEventTypes EventType { get; set; }

        /// <summary>
        /// Gets or sets the event class.
        /// </summary>
        /// <value>The event class.</value>
        [DataMember]
        public string EventClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the event class.
        /// </summary>
        /// <value>The name of the event class.</value>
        [DataMember]
        public string EventClassName { get; set; }

        /// <summary>
        /// Gets or sets the class of the network for which this event was adjudged to be nonconforming.
        /// </summary>
        /// <value>The class of the network for which this event was adjudged to be nonconforming.</value>
        [DataMember]
        public string NetworkClass { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Will be true if current data is available for a ClassifiedEvent.
        /// Only applies to data generated by the EQRS verification service (not instrument-based EQRS).
        /// </summary>
        [DataMember]
        public bool HasCurrent { get; set; }
    }
}
