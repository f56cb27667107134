namespace GSF.PhasorProtocols;

/// <summary>
/// Specifies angle format of a measurement.
/// </summary>
public enum AngleFormat : byte
{
    /// <summary>
    /// Angle is in degrees.
    /// </summary>
    Degrees,

    /// <summary>
    /// Angle is in radians.
    /// </summary>
    Radians
}
