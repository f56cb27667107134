/*
 * Serializable settings for one IO expander input channel, keeping a digital group and an analogue
 * telemetry group side by side; nothing here ties IsDigital to which group is filled.
 */
namespace Osprey.Common.DataContracts
{
    using System;

    [Serializable]
    public class IOExpanderInputChannelType
    {
        public int ChannelId { get; set; }

        public int RangeDivider { get; set; }
        public bool IsDigital { get; set; }

        // Digital input settings
        public string DigitalChannelName { get; set; }

        /// <summary>
        /// Nullable, so a threshold can be absent rather than zero.
        /// </summary>
        public double? DigitalThreshold { get; set; }

        public bool? DigitalDefaultStateIsHigh { get; set; }

        public string DigitalLowStateName { get; set; }

        public string DigitalHighStateName { get; set; }

        // Analogue input settings
        public int TelemetryChannelId { get; set; }
        public int TelemetryRequestPeriod { get; set; }
        public double TelemetryScale { get; set; }
        public double TelemetryOffset { get; set; }
    }
}
