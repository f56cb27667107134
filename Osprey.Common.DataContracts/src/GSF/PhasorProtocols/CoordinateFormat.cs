namespace GSF.PhasorProtocols;

/// <summary>
/// Specifies phasor data format.
/// </summary>
[Serializable]
public enum CoordinateFormat : byte
{
    /// <summary>
    /// Coordinate format of the phasor value is rectangular.
    /// </summary>
    Rectangular,

    /// <summary>
    /// Coordinate format of the phasor value is polar.
    /// </summary>
    Polar
}
