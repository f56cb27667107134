namespace GaldeRio
{
    /// <summary>
    /// Security level used by the VectoProvo Communication Protocol.
    /// </summary>
    public enum VectoGraphSecurityLevel
    {
        /// <summary>
        /// A lower value means a higher privilege; None is 8, not 4.
        /// </summary>
        Administration = 0,
        Configure = 1,
        Retrieve = 2,
        View = 3,
        None = 8,
    }
}
