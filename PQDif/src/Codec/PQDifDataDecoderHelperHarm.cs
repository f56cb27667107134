/*
 * Writes one decoded number into a PQDifTrendHarmRecord, with setters shaped to
 * TrendHarmColumnSetterDelegate. They cover only the two flags and the voltage and current RMS
 * values with their min and max. Each RMS setter writes its record array at channelIndex without
 * bounds checks.
 */
using PQDif.Data;

namespace PQDif.Codec;

internal static class PQDifDataDecoderHelperHarm
{
    /// <summary>
    /// This is the shared signature of the harmonic-record setters, which mirrors the trend
    /// delegate but targets PQDifTrendHarmRecord.
    /// </summary>
    public delegate void TrendHarmColumnSetterDelegate(int channelIndex, double value, PQDifTrendHarmRecord trendHarm);
    /// <summary>
    /// The double is truncated to a byte without a range check, so 3.7 becomes 3.
    /// </summary>
    public static void Set_IEC_CONF_FLAG(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.IecTrendFlag = (byte)value;
    }
    public static void Set_IEC_FLICKER_LT_FLAG(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.IecFlickerFlag = (byte)value;
    }
    public static void Set_V_RMS(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.V_RMS[channelIndex] = value;
    }
    public static void Set_V_RMS_MIN(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.V_RMS_MIN[channelIndex] = value;
    }
    public static void Set_V_RMS_MAX(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.V_RMS_MAX[channelIndex] = value;
    }
    public static void Set_I_RMS(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.I_RMS[channelIndex] = value;
    }
    public static void Set_I_RMS_MIN(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.I_RMS_MIN[channelIndex] = value;
    }
    public static void Set_I_RMS_MAX(int channelIndex, double value, PQDifTrendHarmRecord trend)
    {
        trend.I_RMS_MAX[channelIndex] = value;
    }
}
