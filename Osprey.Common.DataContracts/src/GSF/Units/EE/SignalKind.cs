namespace GSF.Units.EE;

/// <summary>
/// Identifies the kind of signal for a measurement.
/// </summary>
[Serializable]
public enum SignalKind
{
    /// <summary>
    /// Indicates the reference angle for a phasor.
    /// </summary>
    Angle,
    /// <summary>
    /// Indicates the magnitude for a phasor.
    /// </summary>
    Magnitude,
    /// <summary>
    /// Indicates calculated frequency for a phasor.
    /// </summary>
    Frequency,
    /// <summary>
    /// Indicates calculated df/dt for a phasor.
    /// </summary>
    DfDt,
    /// <summary>
    /// Indicates a general status flags value.
    /// </summary>
    Status,
    /// <summary>
    /// Indicates a general digital value.
    /// </summary>
    Digital,
    /// <summary>
    /// Indicates a general analog value.
    /// </summary>
    Analog,
    /// <summary>
    /// Indicates a calculated value.
    /// </summary>
    Calculation,
    /// <summary>
    /// Indicates a statistically derived value.
    /// </summary>
    Statistic,
    /// <summary>
    /// Indicates an alarm (i.e., alarm flags) value.
    /// </summary>
    Alarm,
    /// <summary>
    /// Indicates a quality (i.e., quality flags) value.
    /// </summary>
    Quality,
    /// <summary>
    /// Indicates that there is no value or an error value.
    /// </summary>
    Unknown
}
