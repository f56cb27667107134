namespace ProvoGraphLib
{
    //common + wifi only  0x00  to 0x9F
    public enum ProvoGraphMessageType
    {
        /// <summary>
        /// Command codes. Commons are shared by all devices, and those marked Wifi Only are sent
        /// only to Wifi devices.
        /// </summary>
        GetBasicInfo        = 0x00,   // Common
        GetRealTimeData     = 0x3C,   // Common
        SetConfiguration    = 0x3D,   // Common
        GetConfiguration    = 0x3E,   // Common
        GetCalibration      = 0x3F,   // Common
        GetScratchArea      = 0x41,   // Common
        SetScratchArea      = 0x42,   // Common
        GetMemoryLocations  = 0x43,   // Common
        SetTimedRecording   = 0x44,   // Common
        AdjustTime          = 0x45,   // Wifi Only
        GetSecurityLevel    = 0x46,   // Wifi Only
        SetSecurityLevelPassword = 0x47  // Wifi Only
    };
}
