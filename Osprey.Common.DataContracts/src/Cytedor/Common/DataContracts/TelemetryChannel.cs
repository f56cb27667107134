/*
 * Describes one telemetry channel: name, id, monitored parameter type, polling period, and source
 * with its configuration text, all serialized as data members, the two public fields included.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [System.Serializable]
    [DataContract]
    public class TelemetryChannel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public MonitorParameterTypes MonitorParameterType { get; set; }
        [DataMember]
        public int PollingPeriod { get; set; }

        [DataMember]
        public TelemetrySources Source;

        [DataMember]
        public string SourceConfiguration;

        /// <summary>
        /// Gives a label such as Feeder [type]: 30s, built from name, parameter type and polling
        /// period.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} [{1}]: {2}s", Name, MonitorParameterType, PollingPeriod);
        }
    }
}
