namespace GSF.Units.EE;

/// <summary>
/// Identifies a known signal (i.e., type of measurement).
/// </summary>
[Serializable]
public enum SignalType
{
    /// <summary>
    /// Phasor current magnitude measurement.
    /// </summary>
    IPHM = 1,
    /// <summary>
    /// Phasor current angle measurement.
    /// </summary>
    IPHA,
    /// <summary>
    /// Phasor voltage magnitude measurement.
    /// </summary>
    VPHM,
    /// <summary>
    /// Phasor voltage angle measurement.
    /// </summary>
    VPHA,
    /// <summary>
    /// Calculated system frequency measurement.
    /// </summary>
    FREQ,
    /// <summary>
    /// Calculated system frequency delta (i.e., dF/dt) measurement.
    /// </summary>
    DFDT,
    /// <summary>
    /// Analog value measurement.
    /// </summary>
    ALOG,
    /// <summary>
    /// Status flags measurement.
    /// </summary>
    FLAG,
    /// <summary>
    /// Digital value measurement.
    /// </summary>
    DIGI,
    /// <summary>
    /// Calculated value measurement.
    /// </summary>
    CALC,
    /// <summary>
    /// Statistical value measurement.
    /// </summary>
    STAT,
    /// <summary>
    /// Alarm value measurement.
    /// </summary>
    ALRM,
    /// <summary>
    /// Quality value measurement.
    /// </summary>
    QUAL,
    /// <summary>
    /// No signal type defined.
    /// </summary>
    NONE = -1
}
