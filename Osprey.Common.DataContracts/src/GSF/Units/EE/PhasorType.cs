namespace GSF.Units.EE;

/// <summary>
/// Identifies the type of a phasor value.
/// </summary>
[Serializable]
public enum PhasorType : byte
{
    /// <summary>
    /// Phasor is a voltage value.
    /// </summary>
    Voltage,
    /// <summary>
    /// Phasor is a current value.
    /// </summary>
    Current
}
