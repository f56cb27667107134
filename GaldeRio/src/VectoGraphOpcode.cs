namespace GaldeRio
{
	/// <summary>
	/// Instrument-wide message types, under the names VectoGraphProtocol uses; the numbers are VectoGraphMessageType's.
	/// </summary>
	public enum VectoGraphOpcodeBase
	{
		GetBasicInfo = VectoGraphMessageType.GetBasicInfo,
		GetScratchData = VectoGraphMessageType.GetScratchArea,
		GetCalibrationData = VectoGraphMessageType.GetCalibration,
		SetHalt = VectoGraphMessageType.SetHaltRecording,
		SetScratchData = VectoGraphMessageType.SetScratchArea,
		AdjustClockForward = VectoGraphMessageType.AdjustTime,
		GetAccess = VectoGraphMessageType.GetSecurityLevel,
		ChangeAccess = VectoGraphMessageType.SetSecurityLevelPassword,
		GetFirmwareInfo = VectoGraphMessageType.GetFirmwareVersion,
	}

	/// <summary>
	/// Message types for virtual recorders, real-time data, waveforms and memory, under the names
	/// VectoGraphProtocol uses; the numbers are VectoGraphMessageType's.
	/// </summary>
	public enum VectoGraphOpcodeVR
	{
		GetSlots = VectoGraphMessageType.GetVRSlots,
		GetSetup = VectoGraphMessageType.GetConfiguration,
		SetSlots = VectoGraphMessageType.SetVRSlots,
		SetSetup = VectoGraphMessageType.SetConfiguration,
		GetWaveformData = VectoGraphMessageType.LatchWaveforms,
		GetWaveformSegment = VectoGraphMessageType.GetWaveformSegment,
		GetRealTimeData = VectoGraphMessageType.GetRealTimeTrendData,
		GetMemorySection = VectoGraphMessageType.GetMemoryLocations,
	}
}
