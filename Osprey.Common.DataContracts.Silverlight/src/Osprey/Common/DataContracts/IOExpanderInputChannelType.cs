/*
 * Holds the serializable settings of one IO expander input channel as plain settable properties,
 * with no validation or logic. The Digital* properties describe a thresholded two-state reading,
 * and the Telemetry* ones describe a periodically requested, scaled value. The nullable threshold
 * and default state can be left unset.
 */
using System;

namespace Osprey.Common.DataContracts
{
	[Serializable]
    public class IOExpanderInputChannelType
    {
        public int ChannelId { get; set; }
        public int RangeDivider { get; set; }

        public bool IsDigital { get; set; }
        public string DigitalChannelName { get; set; }
        public double? DigitalThreshold { get; set; }
        public bool? DigitalDefaultStateIsHigh { get; set; }
        public string DigitalLowStateName { get; set; }
        public string DigitalHighStateName { get; set; }
        public int TelemetryChannelId { get; set; }
        public int TelemetryRequestPeriod { get; set; }
        public double TelemetryScale { get; set; }
        public double TelemetryOffset { get; set; }
    }
}
