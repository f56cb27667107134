namespace GaldeRio
{
	/// <summary>
	/// Message type numbers used by the VectoProvo Communication Protocol.
	/// </summary>
	public enum VectoGraphMessageType
    {
		/* GENERAL */
		GetBasicInfo = 0,
        /// <summary>
        /// These numbers are protocol values, so they must not be renumbered.
        /// </summary>
        GetVRSlots = 21,
        GetConfiguration = 22,
        GetScratchArea = 23,
        GetCalibration = 24,
        /// <summary>
        /// Set messages are 10 above their matching Get.
        /// </summary>
        SetHaltRecording = 30,
        SetVRSlots = 31,
        SetConfiguration = 32,
        SetScratchArea = 33,


        /* WAVEFORM-RELATED */
        LatchWaveforms = 40,
        GetWaveformSegment = 41,
        GetRealTimeTrendData = 42,
        AdjustTime = 43,


        /* SECURITY-RELATED */
        GetSecurityLevel = 44,
        SetSecurityLevelPassword = 45,


        /* MEMORY-RELATED */
        GetMemoryLocations = 50,
        

        /* PROTOCOL-RELATED */
        GetFirmwareVersion = 52,


    }
}
