namespace ProvoGraphLib
{
    /// <summary>
    /// Message type ids as sent by ProvoGraphProtocol; the values are ProvoGraphMessageType's.
    /// </summary>
    public static class MsgType
    {
        /// <summary>
        /// These are constants, so other assemblies keep the value they were compiled with until
        /// rebuilt. An enum value above 255 would fail to compile in this checked constant cast.
        /// </summary>
        public const byte ReadBasic = (byte)ProvoGraphMessageType.GetBasicInfo;
        public const byte ReadRealtimeData = (byte)ProvoGraphMessageType.GetRealTimeData;
        public const byte WriteSysConfig = (byte)ProvoGraphMessageType.SetConfiguration;
        public const byte ReadSysConfig = (byte)ProvoGraphMessageType.GetConfiguration;
        public const byte ReadCalibration = (byte)ProvoGraphMessageType.GetCalibration;
        public const byte ReadScratchArea = (byte)ProvoGraphMessageType.GetScratchArea;
        public const byte WriteScratchArea = (byte)ProvoGraphMessageType.SetScratchArea;
        public const byte ReadMemoryBuffSect = (byte)ProvoGraphMessageType.GetMemoryLocations;
        public const byte StartStopTimedRecording = (byte)ProvoGraphMessageType.SetTimedRecording;
        public const byte AdjustClock = (byte)ProvoGraphMessageType.AdjustTime;
        public const byte SecurityLevel = (byte)ProvoGraphMessageType.GetSecurityLevel;
        public const byte SetSecurityLevelPassword = (byte)ProvoGraphMessageType.SetSecurityLevelPassword;
    }
}
