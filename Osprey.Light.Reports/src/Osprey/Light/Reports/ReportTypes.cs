namespace Osprey.Light.Reports
{
    /// <summary>
    /// Report type ids (REPORT_TYPES.REPORT_TYPE_ID); the clients treat 8 as the consumption summary.
    /// </summary>
    public enum ReportTypes
    {
        SITE_ASSESSMENT = 1,
        VOLTAGE_MAGNITUDE = 2,
        VOLTAGE_THD = 3,
        VOLTAGE_UNBALANCE = 4,
        VOLTAGE_HARMONICS = 5,
        VOLTAGE_FLICKER = 6,
        VOLTAGE_EVENTS = 7,
        CONSUMPTION_SUMMARY = 8
    }
}
