/*
 * Time source choices for the meter gateway; Auto, value 0, is the default.
 */
namespace Osprey.Common.DataContracts
{
    public enum MeterGatewayTimeSources
    {
        Auto = 0,
        NTP = 1,
        GPS = 2,
        PTP_1588 = 3,
        PTP_4 = 4,
        PTP_6 = 5,
        RTC = 6,
        Ext_GPS = 7
    }
}
