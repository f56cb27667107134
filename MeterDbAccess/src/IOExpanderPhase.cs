namespace MeterDbAccess
{
    /// <summary>
    /// The phase of an IO expander output channel: a channel number, or Total for the sum over all
    /// phases (the parameter then becomes its "...Total" counterpart, e.g. P to PTotal).
    /// </summary>
    public enum IOExpanderPhase
    {
        Total = 4
    }
}
