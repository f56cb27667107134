namespace GaldeRio
{
    /// <summary>
    /// VectoGraph Virtural Recorders supported by the VectoProvo Communication Protocol
    /// </summary>
    public enum VectoGraphVirtualRecorder
    {
        /// <summary>
        /// The values are the recorder ids sent in the VR slot bytes; 0 and 1 are not mapped.
        /// </summary>
        System = 2,
        DipSurge = 3,
        Phasor = 4,
        Impulse = 5,
        Trend = 6,
        Relay = 7,
    }
}
