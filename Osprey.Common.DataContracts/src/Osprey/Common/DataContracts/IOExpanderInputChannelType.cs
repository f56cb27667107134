/*
 * Plain serializable record for one IO expander input channel, with no logic. A single shape holds
 * both kinds of channel: the digital group and the telemetry group sit side by side, and nothing
 * here checks which group is filled for a given IsDigital value.
 */
namespace Osprey.Common.DataContracts
{
  [System.Serializable]
  public class IOExpanderInputChannelType
  {
    public int ChannelId { get; set; }

    public int RangeDivider { get; set; }

    public bool IsDigital { get; set; }

    //Only relevant for digital channels

    public string DigitalChannelName { get; set; }

    /// <summary>
    /// Nullable, so a digital channel can leave its threshold and default state unset.
    /// </summary>
    public double? DigitalThreshold { get; set; }

    public bool? DigitalDefaultStateIsHigh { get; set; }

    public string DigitalLowStateName { get; set; }

    public string DigitalHighStateName { get; set; }

    //Only relevant for telemetry channels

    public int TelemetryChannelId { get; set; }

    public int TelemetryRequestPeriod { get; set; }

    public double TelemetryScale { get; set; }

    public double TelemetryOffset { get; set; }
  }
}
