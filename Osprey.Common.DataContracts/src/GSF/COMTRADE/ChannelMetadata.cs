using GSF.Units.EE;

namespace GSF.COMTRADE;

/// <summary>
/// Structure representing the identifying data about the channel.
/// </summary>
public struct ChannelMetadata
{
    /// <summary>
    /// Name of the channel.
    /// </summary>
    public string Name;

    /// <summary>
    /// A default instance holds 0 here, which names no SignalType member, and its string fields
    /// start null.
    /// </summary>
    public SignalType SignalType;

    public bool IsDigital;

    /// <summary>
    /// Gets the units for the channel.
    /// </summary>
    public string Units;

    /// <summary>
    /// Substation name or other monitored equipment name.
    /// </summary>
    public string CircuitComponent;
}
