namespace GSF.Units
{
    /// <summary>
    /// Type enumeration of supported system time measurements.
    /// </summary>
    public enum TimeUnit
    {
        /// <summary>
        /// Base unit of time is seconds.
        /// </summary>
        Seconds,

        /// <summary>
        /// Unit of time is minutes.
        /// </summary>
        Minutes,

        /// <summary>
        /// Unit of time is hours.
        /// </summary>
        Hours,

        /// <summary>
        /// Unit of time is days.
        /// </summary>
        Days,

        /// <summary>
        /// Unit of time is weeks.
        /// </summary>
        Weeks,

        /// <summary>
        /// Unit of time is 100-nanosecond ticks.
        /// </summary>
        Ticks,

        /// <summary>
        /// Unit of time is defined in atomic units.
        /// </summary>
        AtomicUnitsOfTime,

        /// <summary>
        /// Unit of time is Planck time.
        /// </summary>
        PlanckTime,

        /// <summary>
        /// Unit of time is ke.
        /// </summary>
        Ke
    }
}
