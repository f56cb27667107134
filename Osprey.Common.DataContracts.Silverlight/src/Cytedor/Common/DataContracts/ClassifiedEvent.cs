/*
 * Serializable record of one classified power-quality event: the meter, meter point, monitor and
 * metering-config identifiers, the measured extremes and residual voltage, the event and network
 * classes, and a description. Only MeasurementTimestampUtc, Duration and the optional pre/post
 * start and stop timestamps are serialized. The start time and the local-time views are computed
 * from them on each read.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class ClassifiedEvent
    {     
        [DataMember]        
        public double? Duration { get; set; }

        public DateTime? StartTimestampUtc
        {
            get
            {
                // Duration is taken as seconds. It is scaled to whole microseconds, then to 100 ns
                // ticks, and subtracted from the measurement time. For example, Duration 0.5 gives
                // -500000 µs, which is -5000000 ticks, so the start is half a second before
                // MeasurementTimestampUtc. The long cast drops fractions below a microsecond. With
                // no Duration the pre-start timestamp is used, and it may itself be null.
                return Duration == null ? PreStartTimestampUtc : MeasurementTimestampUtc.AddTicks(10L * (long)(-(double)Duration * 1000000));
            }
        }

        public DateTime? StartTimestampLocal
        {
            get
            {
                // Null stays null. Otherwise ToLocalTime applies the machine's time zone and
                // treats an Unspecified kind as UTC.
                return StartTimestampUtc == null ? (DateTime?)null : ((DateTime?)StartTimestampUtc).Value.ToLocalTime();
            }
        }

        [DataMember]
        public DateTime MeasurementTimestampUtc { get; set; }       
        
        public DateTime MeasurementTimestampLocal
        {
            get
            {
                return MeasurementTimestampUtc.ToLocalTime();
            }
        }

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

        private const int TimerMonitorId = 57;

        [DataMember]
        public int MonitorId { get; set; }

        [DataMember]
        public PQEventTypes EventType { get; set; }

        [DataMember]
        public string EventClass { get; set; } //(Sag, Swell, Interruption-Major, Interruption-Minor, HighFrequency, LowFrequency)

        [DataMember]
        public string EventClassName { get; set; } //friendly name

        [DataMember]
        public string NetworkClass { get; set; } //Sub, LV, MV1, MV2

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool HasCurrent { get; set; }
    }
}
