namespace Osprey.Common.DataContracts
{
    ///<remarks>
    ///This enum's value(int) corresponding to the mp tcas packetizerd's mode-option
    ///</remarks>
    public enum PacketizerTimeSources
    {
        /// <summary>
        /// Members are out of numeric order and 3 is unused; each value is set by hand, so keep
        /// them explicit.
        /// </summary>
        GPS_INT = 0,
        GPS_EXT = 1,
        NTP = 2,
        RTC = 4,
        PTP_ETH1 = 6,
        PTP_ETH0 = 5,
        PTP_SFP = 7
    }
}
