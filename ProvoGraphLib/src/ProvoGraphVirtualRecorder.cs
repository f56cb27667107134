namespace ProvoGraphLib
{
    /// <summary>
    /// Represents a the identifier of a virtual recorder.
    /// </summary>
    public enum ProvoGraphVirtualRecorder
    {
        /// <summary>
        /// The virtual recorder for Dip and Surge event on phase R.
        /// </summary>
        DipSurge1           = 0x00,
        /// <summary>
        /// The virtual recorder for Dip and Surge events on phase W
        /// </summary>
        DipSurge2           = 0x01,
        /// <summary>
        /// The virtual recorder for Dip and Surge events on phase B.
        /// </summary>
        DipSurge3           = 0x02,
        /// <summary>
        /// Trend data is a summary of the supply every 10 minutes
        /// </summary>
        Trend               = 0x03,
        /// <summary>
        /// Detailed half mains cycle 'trends' are recorded as a result of a Dip, a Surge or Mains Failure.
        /// </summary>
        DetailTrend         = 0x04,
        /// <summary>
        /// Contains 'Mains Fail' and 'Clock Sync' events.  NB this channel doesn't seem to match with docs.
        /// </summary>
        System              = 0x05
    }
}
