namespace GSF.Units
{
    /// <summary>
    /// Type enumeration of supported system angle measurements.
    /// </summary>
    public enum AngleUnit
    {
        /// <summary>
        /// Base angle is in radians.
        /// </summary>
        Radians,

        /// <summary>
        /// Angle is in degrees.
        /// </summary>
        Degrees,

        /// <summary>
        /// Angle is in grads.
        /// </summary>
        Grads,

        /// <summary>
        /// Angle is in arc-minutes.
        /// </summary>
        ArcMinutes,

        /// <summary>
        /// Angle is in arc-seconds.
        /// </summary>
        ArcSeconds,

        /// <summary>
        /// Angle is in angular mils.
        /// </summary>
        AngularMil
    }
}
