/*
 * Writes one decoded number into a PQDifTrendRecord, with one static setter per field, and every
 * setter fits TrendColumnSetterDelegate so it can be called through the same (channel, value,
 * record) shape. Per-channel quantities store the value in the matching array on the record at
 * channelIndex. System-wide quantities such as frequency, sequence components, unbalance and the
 * _TOTAL fields assign a single property and ignore channelIndex. The two flag setters narrow the
 * double to a byte. No setter checks its arguments, so the record and its arrays must exist and be
 * long enough for every channelIndex passed in.
 */
using PQDif.Data;

namespace PQDif.Codec;

internal static class PQDifDataDecoderHelper
{
    /// <summary>
    /// This is the shared signature of every setter below. channelIndex is a position in the
    /// record's per-channel arrays, and the scalar setters take it only to match this shape.
    /// </summary>
    public delegate void TrendColumnSetterDelegate(int channelIndex, double value, PQDifTrendRecord trend);
    /// <summary>
    /// Converting double to byte drops the fractional part, so a decoded 1.9 is stored as 1. Values
    /// outside 0 to 255 are converted without any range check.
    /// </summary>
    public static void Set_IEC_CONF_FLAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.IecTrendFlag = (byte)value;
    }
    /// <summary>
    /// The conversion is the same as for IecTrendFlag: the value is truncated to a byte with no
    /// range check.
    /// </summary>
    public static void Set_IEC_FLICKER_LT_FLAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.IecFlickerFlag = (byte)value;
    }
    /// <summary>
    /// Frequency and its min and max hold one value per record. Because channelIndex is ignored,
    /// setting the same field for several channels leaves only the last value.
    /// </summary>
    public static void Set_FREQUENCY(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.FREQUENCY = value;
    }
    public static void Set_FREQUENCY_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.FREQUENCY_MIN = value;
    }
    public static void Set_FREQUENCY_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.FREQUENCY_MAX = value;
    }
    /// <summary>
    /// The value is written straight into the array slot, so channelIndex 2 sets V_RMS[2]. An index
    /// at or beyond the array length throws IndexOutOfRangeException.
    /// </summary>
    public static void Set_V_RMS(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_RMS[channelIndex] = value;
    }
    /// <summary>
    /// The over and under deviation values are stored per channel in the same way as V_RMS.
    /// </summary>
    public static void Set_V_RMS_OVER(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_RMS_OVER[channelIndex] = value;
    }
    public static void Set_V_RMS_UNDER(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_RMS_UNDER[channelIndex] = value;
    }
    public static void Set_V_RMS_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_RMS_MIN[channelIndex] = value;
    }
    public static void Set_V_RMS_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_RMS_MAX[channelIndex] = value;
    }
    /// <summary>
    /// THD and its min and max are per-channel arrays indexed by channelIndex.
    /// </summary>
    public static void Set_V_THD(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_THD[channelIndex] = value;
    }
    public static void Set_V_THD_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_THD_MIN[channelIndex] = value;
    }
    public static void Set_V_THD_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_THD_MAX[channelIndex] = value;
    }
    /// <summary>
    /// Crest factor and its extremes are also per channel, so the same index bounds apply.
    /// </summary>
    public static void Set_CREST_FACTOR(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.CREST_FACTOR[channelIndex] = value;
    }
    public static void Set_CREST_FACTOR_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.CREST_FACTOR_MIN[channelIndex] = value;
    }
    public static void Set_CREST_FACTOR_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.CREST_FACTOR_MAX[channelIndex] = value;
    }
    /// <summary>
    /// The voltage sequence-component magnitudes and angles are single properties, and channelIndex
    /// is unused by these six setters.
    /// </summary>
    public static void Set_V_POS_MAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_POS_MAG = value;
    }
    public static void Set_V_POS_ANG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_POS_ANG = value;
    }
    public static void Set_V_NEG_MAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_NEG_MAG = value;
    }
    public static void Set_V_NEG_ANG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_NEG_ANG = value;
    }
    public static void Set_V_ZERO_MAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_ZERO_MAG = value;
    }
    public static void Set_V_ZERO_ANG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_ZERO_ANG = value;
    }
    /// <summary>
    /// Voltage unbalance and its min and max are one value each per record, so repeated calls
    /// overwrite each other.
    /// </summary>
    public static void Set_V_UNBALANCE(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_UNBALANCE = value;
    }
    public static void Set_V_UNBALANCE_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_UNBALANCE_MIN = value;
    }
    public static void Set_V_UNBALANCE_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.V_UNBALANCE_MAX = value;
    }
    /// <summary>
    /// The three flicker values are kept per channel, so channelIndex selects the array slot.
    /// </summary>
    public static void Set_FLICKER(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.FLICKER[channelIndex] = value;
    }
    public static void Set_FLICKER_PST(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.FLICKER_PST[channelIndex] = value;
    }
    public static void Set_FLICKER_PLT(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.FLICKER_PLT[channelIndex] = value;
    }
    /// <summary>
    /// The current RMS, THD and TDD setters work like the voltage ones: each writes its array at
    /// channelIndex.
    /// </summary>
    public static void Set_I_RMS(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_RMS[channelIndex] = value;
    }
    public static void Set_I_RMS_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_RMS_MIN[channelIndex] = value;
    }
    public static void Set_I_RMS_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_RMS_MAX[channelIndex] = value;
    }
    public static void Set_I_THD(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_THD[channelIndex] = value;
    }
    public static void Set_I_THD_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_THD_MIN[channelIndex] = value;
    }
    public static void Set_I_THD_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_THD_MAX[channelIndex] = value;
    }
    public static void Set_I_TDD(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_TDD[channelIndex] = value;
    }
    public static void Set_I_TDD_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_TDD_MIN[channelIndex] = value;
    }
    public static void Set_I_TDD_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_TDD_MAX[channelIndex] = value;
    }
    /// <summary>
    /// The six current sequence-component setters assign single properties and ignore channelIndex,
    /// like their voltage counterparts.
    /// </summary>
    public static void Set_I_POS_MAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_POS_MAG = value;
    }
    public static void Set_I_POS_ANG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_POS_ANG = value;
    }
    public static void Set_I_NEG_MAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_NEG_MAG = value;
    }
    public static void Set_I_NEG_ANG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_NEG_ANG = value;
    }
    public static void Set_I_ZERO_MAG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_ZERO_MAG = value;
    }
    public static void Set_I_ZERO_ANG(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_ZERO_ANG = value;
    }
    /// <summary>
    /// Current unbalance and its min and max are single properties, just as for voltage.
    /// </summary>
    public static void Set_I_UNBALANCE(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_UNBALANCE = value;
    }
    public static void Set_I_UNBALANCE_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_UNBALANCE_MIN = value;
    }
    public static void Set_I_UNBALANCE_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.I_UNBALANCE_MAX = value;
    }
    /// <summary>
    /// K factor and its extremes are per-channel arrays.
    /// </summary>
    public static void Set_K_FACTOR(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.K_FACTOR[channelIndex] = value;
    }
    public static void Set_K_FACTOR_MIN(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.K_FACTOR_MIN[channelIndex] = value;
    }
    public static void Set_K_FACTOR_MAX(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.K_FACTOR_MAX[channelIndex] = value;
    }
    /// <summary>
    /// Power fields come in pairs. The per-phase setter writes its array at channelIndex, while the
    /// matching _TOTAL setter assigns one property, so a total is never stored per channel.
    /// </summary>
    public static void Set_P(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P[channelIndex] = value;
    }
    public static void Set_P_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_TOTAL = value;
    }
    public static void Set_Q(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.Q[channelIndex] = value;
    }
    public static void Set_Q_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.Q_TOTAL = value;
    }
    public static void Set_S(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.S[channelIndex] = value;
    }
    public static void Set_S_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.S_TOTAL = value;
    }
    /// <summary>
    /// The power angle and power factor follow the same pairing of an indexed array with a scalar
    /// total.
    /// </summary>
    public static void Set_P_ANGLE(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_ANGLE[channelIndex] = value;
    }
    public static void Set_P_ANGLE_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_ANGLE_TOTAL = value;
    }
    public static void Set_P_FACTOR(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_FACTOR[channelIndex] = value;
    }
    public static void Set_P_FACTOR_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_FACTOR_TOTAL = value;
    }
    /// <summary>
    /// The fundamental-frequency power values repeat the pattern: P_FUND, Q_FUND and S_FUND are
    /// indexed, and their _TOTAL forms are scalar.
    /// </summary>
    public static void Set_P_FUND(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_FUND[channelIndex] = value;
    }
    public static void Set_P_FUND_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_FUND_TOTAL = value;
    }
    public static void Set_Q_FUND(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.Q_FUND[channelIndex] = value;
    }
    public static void Set_Q_FUND_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.Q_FUND_TOTAL = value;
    }
    public static void Set_S_FUND(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.S_FUND[channelIndex] = value;
    }
    public static void Set_S_FUND_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.S_FUND_TOTAL = value;
    }
    /// <summary>
    /// P_ANGLE_FUND is indexed per channel, while the next setter's P_ANGLE_FUND_TOTAL is one value
    /// per record.
    /// </summary>
    public static void Set_P_ANGLE_FUND(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_ANGLE_FUND[channelIndex] = value;
    }
    public static void Set_P_ANGLE_FUND_TOTAL(int channelIndex, double value, PQDifTrendRecord trend)
    {
        trend.P_ANGLE_FUND_TOTAL = value;
    }
}
