#pragma warning disable CA1305


using PQDif.Data;

namespace PQDif.Codec;

using static PQDifDataEncoderHelper;
using static PQDifDataEncoderHelperHarm;

public static partial class PQDifDataEncoder
{
    //columns to encode
    private static string Channel_V_INST_1             = "V_INST_1";
    private static string Channel_V_INST_2             = "V_INST_2";
    private static string Channel_V_INST_3             = "V_INST_3";
    private static string Channel_V_INST_4             = "V_INST_4";
    private static string Channel_I_INST_1             = "I_INST_1";
    private static string Channel_I_INST_2             = "I_INST_2";
    private static string Channel_I_INST_3             = "I_INST_3";
    private static string Channel_I_INST_4             = "I_INST_4";
    /// <summary>
    /// The stored name is written exactly as it stands here, so it is not derived from the field
    /// name.
    /// </summary>
    private static string Channel_IEC_CONF_FLAG        = "IEC_CONF_FLAG";
    private static string Channel_IEC_FLICKER_LT_FLAG  = "IEC_FLICKER_LT_FLAG";
    /// <summary>
    /// FREQUENCY has no numeric suffix because its getter reads one field per record and ignores
    /// channelIndex. The sequence, unbalance and _TOTAL names below follow the same single-name
    /// pattern.
    /// </summary>
    private static string Channel_FREQUENCY            = "FREQUENCY";
    /// <summary>
    /// Per-phase quantities get four names each, suffixed 1 to 4. The suffix is part of the literal
    /// text and is not computed from any index, so adding a fifth phase means adding a fifth field
    /// by hand.
    /// </summary>
    private static string Channel_V_RMS_1              = "V_RMS_1";
    private static string Channel_V_RMS_2              = "V_RMS_2";
    private static string Channel_V_RMS_3              = "V_RMS_3";
    private static string Channel_V_RMS_4              = "V_RMS_4";
    /// <summary>
    /// The under- and over-deviation names come in sets of four. They line up with the separate
    /// V_RMS_UNDER and V_RMS_OVER collections, not with V_RMS itself.
    /// </summary>
    private static string Channel_V_RMS_UNDER_1        = "V_RMS_UNDER_1";
    private static string Channel_V_RMS_UNDER_2        = "V_RMS_UNDER_2";
    private static string Channel_V_RMS_UNDER_3        = "V_RMS_UNDER_3";
    private static string Channel_V_RMS_UNDER_4        = "V_RMS_UNDER_4";
    private static string Channel_V_RMS_OVER_1         = "V_RMS_OVER_1";
    private static string Channel_V_RMS_OVER_2         = "V_RMS_OVER_2";
    private static string Channel_V_RMS_OVER_3         = "V_RMS_OVER_3";
    private static string Channel_V_RMS_OVER_4         = "V_RMS_OVER_4";
    private static string Channel_V_THD_1              = "V_THD_1";
    private static string Channel_V_THD_2              = "V_THD_2";
    private static string Channel_V_THD_3              = "V_THD_3";
    private static string Channel_V_THD_4              = "V_THD_4";
    private static string Channel_CREST_FACTOR_1       = "CREST_FACTOR_1";
    private static string Channel_CREST_FACTOR_2       = "CREST_FACTOR_2";
    private static string Channel_CREST_FACTOR_3       = "CREST_FACTOR_3";
    private static string Channel_CREST_FACTOR_4       = "CREST_FACTOR_4";
    /// <summary>
    /// Each sequence component has one magnitude name and one angle name with no phase suffix, six
    /// names in all, because their getters read single fields rather than per-phase collections.
    /// </summary>
    private static string Channel_V_POS_MAG            = "V_POS_MAG";
    private static string Channel_V_POS_ANG            = "V_POS_ANG";
    private static string Channel_V_NEG_MAG            = "V_NEG_MAG";
    private static string Channel_V_NEG_ANG            = "V_NEG_ANG";
    private static string Channel_V_ZERO_MAG           = "V_ZERO_MAG";
    private static string Channel_V_ZERO_ANG           = "V_ZERO_ANG";
    private static string Channel_V_UNBALANCE          = "V_UNBALANCE";
    /// <summary>
    /// Three flicker families, plain, PST and PLT, each have four names. Each family has its own
    /// getter and its own collection on the record, so the three are never read from one another.
    /// </summary>
    private static string Channel_FLICKER_1            = "FLICKER_1";
    private static string Channel_FLICKER_2            = "FLICKER_2";
    private static string Channel_FLICKER_3            = "FLICKER_3";
    private static string Channel_FLICKER_4            = "FLICKER_4";
    private static string Channel_FLICKER_PST_1        = "FLICKER_PST_1";
    private static string Channel_FLICKER_PST_2        = "FLICKER_PST_2";
    private static string Channel_FLICKER_PST_3        = "FLICKER_PST_3";
    private static string Channel_FLICKER_PST_4        = "FLICKER_PST_4";
    private static string Channel_FLICKER_PLT_1        = "FLICKER_PLT_1";
    private static string Channel_FLICKER_PLT_2        = "FLICKER_PLT_2";
    private static string Channel_FLICKER_PLT_3        = "FLICKER_PLT_3";
    private static string Channel_FLICKER_PLT_4        = "FLICKER_PLT_4";
    /// <summary>
    /// The current names repeat the voltage pattern of four RMS and four THD names. They add four
    /// TDD names, which have no voltage counterpart in this list.
    /// </summary>
    private static string Channel_I_RMS_1              = "I_RMS_1";
    private static string Channel_I_RMS_2              = "I_RMS_2";
    private static string Channel_I_RMS_3              = "I_RMS_3";
    private static string Channel_I_RMS_4              = "I_RMS_4";
    private static string Channel_I_THD_1              = "I_THD_1";
    private static string Channel_I_THD_2              = "I_THD_2";
    private static string Channel_I_THD_3              = "I_THD_3";
    private static string Channel_I_THD_4              = "I_THD_4";
    private static string Channel_I_TDD_1              = "I_TDD_1";
    private static string Channel_I_TDD_2              = "I_TDD_2";
    private static string Channel_I_TDD_3              = "I_TDD_3";
    private static string Channel_I_TDD_4              = "I_TDD_4";
    private static string Channel_I_POS_MAG            = "I_POS_MAG";
    private static string Channel_I_POS_ANG            = "I_POS_ANG";
    private static string Channel_I_NEG_MAG            = "I_NEG_MAG";
    private static string Channel_I_NEG_ANG            = "I_NEG_ANG";
    private static string Channel_I_ZERO_MAG           = "I_ZERO_MAG";
    private static string Channel_I_ZERO_ANG           = "I_ZERO_ANG";
    private static string Channel_I_UNBALANCE          = "I_UNBALANCE";
    /// <summary>
    /// K_FACTOR is per-phase with four names, unlike the current sequence and unbalance names just
    /// above it, which are single.
    /// </summary>
    private static string Channel_K_FACTOR_1           = "K_FACTOR_1";
    private static string Channel_K_FACTOR_2           = "K_FACTOR_2";
    private static string Channel_K_FACTOR_3           = "K_FACTOR_3";
    private static string Channel_K_FACTOR_4           = "K_FACTOR_4";
    /// <summary>
    /// Each power quantity has four per-phase names plus one _TOTAL name, five in all. The _TOTAL
    /// name pairs with a getter that reads its own field rather than combining the four phases.
    /// </summary>
    private static string Channel_P_1                  = "P_1";
    private static string Channel_P_2                  = "P_2";
    private static string Channel_P_3                  = "P_3";
    private static string Channel_P_4                  = "P_4";
    private static string Channel_P_TOTAL              = "P_TOTAL";
    private static string Channel_Q_1                  = "Q_1";
    private static string Channel_Q_2                  = "Q_2";
    private static string Channel_Q_3                  = "Q_3";
    private static string Channel_Q_4                  = "Q_4";
    private static string Channel_Q_TOTAL              = "Q_TOTAL";
    private static string Channel_S_1                  = "S_1";
    private static string Channel_S_2                  = "S_2";
    private static string Channel_S_3                  = "S_3";
    private static string Channel_S_4                  = "S_4";
    private static string Channel_S_TOTAL              = "S_TOTAL";
    private static string Channel_P_ANGLE_1            = "P_ANGLE_1";
    private static string Channel_P_ANGLE_2            = "P_ANGLE_2";
    private static string Channel_P_ANGLE_3            = "P_ANGLE_3";
    private static string Channel_P_ANGLE_4            = "P_ANGLE_4";
    private static string Channel_P_ANGLE_TOTAL        = "P_ANGLE_TOTAL";
    private static string Channel_P_FACTOR_1           = "P_FACTOR_1";
    private static string Channel_P_FACTOR_2           = "P_FACTOR_2";
    private static string Channel_P_FACTOR_3           = "P_FACTOR_3";
    private static string Channel_P_FACTOR_4           = "P_FACTOR_4";
    private static string Channel_P_FACTOR_TOTAL       = "P_FACTOR_TOTAL";
    /// <summary>
    /// The _FUND names repeat the five-name per-phase-plus-total pattern of the full power names,
    /// for P, Q, S and the power angle. No fundamental-only name exists for the power factor.
    /// </summary>
    private static string Channel_P_FUND_1             = "P_FUND_1";
    private static string Channel_P_FUND_2             = "P_FUND_2";
    private static string Channel_P_FUND_3             = "P_FUND_3";
    private static string Channel_P_FUND_4             = "P_FUND_4";
    private static string Channel_P_FUND_TOTAL         = "P_FUND_TOTAL";
    private static string Channel_Q_FUND_1             = "Q_FUND_1";
    private static string Channel_Q_FUND_2             = "Q_FUND_2";
    private static string Channel_Q_FUND_3             = "Q_FUND_3";
    private static string Channel_Q_FUND_4             = "Q_FUND_4";
    private static string Channel_Q_FUND_TOTAL         = "Q_FUND_TOTAL";
    private static string Channel_S_FUND_1             = "S_FUND_1";
    private static string Channel_S_FUND_2             = "S_FUND_2";
    private static string Channel_S_FUND_3             = "S_FUND_3";
    private static string Channel_S_FUND_4             = "S_FUND_4";
    private static string Channel_S_FUND_TOTAL         = "S_FUND_TOTAL";
    private static string Channel_P_ANGLE_FUND_1       = "P_ANGLE_FUND_1";
    private static string Channel_P_ANGLE_FUND_2       = "P_ANGLE_FUND_2";
    private static string Channel_P_ANGLE_FUND_3       = "P_ANGLE_FUND_3";
    private static string Channel_P_ANGLE_FUND_4       = "P_ANGLE_FUND_4";
    private static string Channel_P_ANGLE_FUND_TOTAL   = "P_ANGLE_FUND_TOTAL";
    /// <summary>
    /// The minimum and maximum channels come from separate record fields, not from the plain value
    /// channels, so a record can carry one without the other.
    /// </summary>
    private static string Channel_FREQUENCY_MIN        = "FREQUENCY_MIN";
    /// <summary>
    /// FREQUENCY_MAX is a separate name from FREQUENCY_MIN, so each bound is written as its own
    /// channel.
    /// </summary>
    private static string Channel_FREQUENCY_MAX        = "FREQUENCY_MAX";
    /// <summary>
    /// The voltage RMS minima and maxima take four names each, eight in all. They line up with the
    /// V_RMS_MIN and V_RMS_MAX collections, which are read independently of each other and of
    /// V_RMS.
    /// </summary>
    private static string Channel_V_RMS_MIN_1          = "V_RMS_MIN_1";
    private static string Channel_V_RMS_MIN_2          = "V_RMS_MIN_2";
    private static string Channel_V_RMS_MIN_3          = "V_RMS_MIN_3";
    private static string Channel_V_RMS_MIN_4          = "V_RMS_MIN_4";
    private static string Channel_V_RMS_MAX_1          = "V_RMS_MAX_1";
    private static string Channel_V_RMS_MAX_2          = "V_RMS_MAX_2";
    private static string Channel_V_RMS_MAX_3          = "V_RMS_MAX_3";
    private static string Channel_V_RMS_MAX_4          = "V_RMS_MAX_4";
    private static string Channel_V_THD_MIN_1          = "V_THD_MIN_1";
    private static string Channel_V_THD_MIN_2          = "V_THD_MIN_2";
    private static string Channel_V_THD_MIN_3          = "V_THD_MIN_3";
    private static string Channel_V_THD_MIN_4          = "V_THD_MIN_4";
    private static string Channel_V_THD_MAX_1          = "V_THD_MAX_1";
    private static string Channel_V_THD_MAX_2          = "V_THD_MAX_2";
    private static string Channel_V_THD_MAX_3          = "V_THD_MAX_3";
    private static string Channel_V_THD_MAX_4          = "V_THD_MAX_4";
    private static string Channel_CREST_FACTOR_MIN_1   = "CREST_FACTOR_MIN_1";
    private static string Channel_CREST_FACTOR_MIN_2   = "CREST_FACTOR_MIN_2";
    private static string Channel_CREST_FACTOR_MIN_3   = "CREST_FACTOR_MIN_3";
    private static string Channel_CREST_FACTOR_MIN_4   = "CREST_FACTOR_MIN_4";
    private static string Channel_CREST_FACTOR_MAX_1   = "CREST_FACTOR_MAX_1";
    private static string Channel_CREST_FACTOR_MAX_2   = "CREST_FACTOR_MAX_2";
    private static string Channel_CREST_FACTOR_MAX_3   = "CREST_FACTOR_MAX_3";
    private static string Channel_CREST_FACTOR_MAX_4   = "CREST_FACTOR_MAX_4";
    /// <summary>
    /// Voltage unbalance has one minimum name and one maximum name, with no suffix, because their
    /// getters ignore channelIndex.
    /// </summary>
    private static string Channel_V_UNBALANCE_MIN      = "V_UNBALANCE_MIN";
    private static string Channel_V_UNBALANCE_MAX      = "V_UNBALANCE_MAX";
    private static string Channel_I_RMS_MIN_1          = "I_RMS_MIN_1";
    private static string Channel_I_RMS_MIN_2          = "I_RMS_MIN_2";
    private static string Channel_I_RMS_MIN_3          = "I_RMS_MIN_3";
    private static string Channel_I_RMS_MIN_4          = "I_RMS_MIN_4";
    private static string Channel_I_RMS_MAX_1          = "I_RMS_MAX_1";
    private static string Channel_I_RMS_MAX_2          = "I_RMS_MAX_2";
    private static string Channel_I_RMS_MAX_3          = "I_RMS_MAX_3";
    private static string Channel_I_RMS_MAX_4          = "I_RMS_MAX_4";
    private static string Channel_I_THD_MIN_1          = "I_THD_MIN_1";
    private static string Channel_I_THD_MIN_2          = "I_THD_MIN_2";
    private static string Channel_I_THD_MIN_3          = "I_THD_MIN_3";
    private static string Channel_I_THD_MIN_4          = "I_THD_MIN_4";
    private static string Channel_I_THD_MAX_1          = "I_THD_MAX_1";
    private static string Channel_I_THD_MAX_2          = "I_THD_MAX_2";
    private static string Channel_I_THD_MAX_3          = "I_THD_MAX_3";
    private static string Channel_I_THD_MAX_4          = "I_THD_MAX_4";
    /// <summary>
    /// TDD minima and maxima appear only for current, since the list has no voltage TDD names at
    /// all.
    /// </summary>
    private static string Channel_I_TDD_MIN_1          = "I_TDD_MIN_1";
    private static string Channel_I_TDD_MIN_2          = "I_TDD_MIN_2";
    private static string Channel_I_TDD_MIN_3          = "I_TDD_MIN_3";
    private static string Channel_I_TDD_MIN_4          = "I_TDD_MIN_4";
    private static string Channel_I_TDD_MAX_1          = "I_TDD_MAX_1";
    private static string Channel_I_TDD_MAX_2          = "I_TDD_MAX_2";
    private static string Channel_I_TDD_MAX_3          = "I_TDD_MAX_3";
    private static string Channel_I_TDD_MAX_4          = "I_TDD_MAX_4";
    private static string Channel_I_UNBALANCE_MIN      = "I_UNBALANCE_MIN";
    private static string Channel_I_UNBALANCE_MAX      = "I_UNBALANCE_MAX";
    /// <summary>
    /// K_FACTOR minima and maxima close the list. No minimum or maximum names appear here for
    /// flicker, the sequence components or any power quantity.
    /// </summary>
    private static string Channel_K_FACTOR_MIN_1       = "K_FACTOR_MIN_1";
    private static string Channel_K_FACTOR_MIN_2       = "K_FACTOR_MIN_2";
    private static string Channel_K_FACTOR_MIN_3       = "K_FACTOR_MIN_3";
    private static string Channel_K_FACTOR_MIN_4       = "K_FACTOR_MIN_4";
    private static string Channel_K_FACTOR_MAX_1       = "K_FACTOR_MAX_1";
    private static string Channel_K_FACTOR_MAX_2       = "K_FACTOR_MAX_2";
    private static string Channel_K_FACTOR_MAX_3       = "K_FACTOR_MAX_3";
    private static string Channel_K_FACTOR_MAX_4       = "K_FACTOR_MAX_4";
}

/// <summary>
/// Getters for trend records. Each one returns the stored value unchanged, except the two flag
/// getters, which convert the value to double.
/// </summary>
internal static class PQDifDataEncoderHelper
{
    /// <summary>
    /// Every getter shares this one signature so a channel name can be paired with its getter in a
    /// single table. Getters for whole-record values take channelIndex too and ignore it.
    /// </summary>
    public delegate double? TrendColumnGetterDelegate(int channelIndex, PQDifTrendRecord trend);

    /// <summary>
    /// A missing flag stays null instead of becoming 0, so an absent flag can be told apart from a
    /// cleared one. A present flag is widened to double, because every channel value is carried as
    /// double?.
    /// </summary>
    public static double? Get_IEC_CONF_FLAG(int channelIndex, PQDifTrendRecord trend)
    {
        // The flag is read once into a local, so the null test and the cast both see the same
        // value.
        var value = trend.IecTrendFlag;
        // The conditional is target-typed to double? by the return type, which lets one branch be
        // a bare null. For example, a stored flag of 1 returns 1.0, and a missing flag returns
        // null.
        return (value == null) ? null : (double)value;
    }

    /// <summary>
    /// Same null handling as the conformance flag: null stays null, and any other value is cast to
    /// double.
    /// </summary>
    public static double? Get_IEC_FLICKER_LT_FLAG(int channelIndex, PQDifTrendRecord trend)
    {
        // This reads IecFlickerFlag, a field separate from the conformance flag, so one flag can
        // be present while the other is missing.
        var value = trend.IecFlickerFlag;
        return (value == null) ? null : (double)value;
    }

    /// <summary>
    /// A whole-record value. channelIndex is ignored, so the same number comes back for any index.
    /// </summary>
    public static double? Get_FREQUENCY(int channelIndex, PQDifTrendRecord trend)
    {
        // For example, index 0 and index 3 return the same frequency from one record. Any index is
        // accepted, including negative ones, because it is never used.
        return trend.FREQUENCY;
    }
    /// <summary>
    /// The minimum and maximum are returned exactly as stored. Nothing here checks that the minimum
    /// is not above the maximum, or that the plain frequency lies between them.
    /// </summary>
    public static double? Get_FREQUENCY_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.FREQUENCY_MIN;
    }
    public static double? Get_FREQUENCY_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.FREQUENCY_MAX;
    }
    /// <summary>
    /// Per-phase getter. channelIndex must be a valid index into V_RMS, or the indexer throws. A
    /// null element comes back as null and is not replaced with a default.
    /// </summary>
    public static double? Get_V_RMS(int channelIndex, PQDifTrendRecord trend)
    {
        // For example, with a four-element V_RMS, index 2 returns the third element and index 4
        // fails in the indexer instead of returning null.
        return trend.V_RMS[channelIndex];
    }
    /// <summary>
    /// V_RMS_MIN is a separate collection from V_RMS, so its length is checked on its own. An index
    /// that is valid for V_RMS is not guaranteed to be valid here.
    /// </summary>
    public static double? Get_V_RMS_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.V_RMS_MIN[channelIndex];
    }
    /// <summary>
    /// Same indexing rule as the minimum getter, against V_RMS_MAX's own length.
    /// </summary>
    public static double? Get_V_RMS_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.V_RMS_MAX[channelIndex];
    }
    /// <summary>
    /// Under-deviation values are indexed per phase, just like the RMS values, with the same bounds
    /// rule on channelIndex.
    /// </summary>
    public static double? Get_V_RMS_UNDER(int channelIndex, PQDifTrendRecord trend)
    {
        // The under-deviation value is read as stored, not derived from V_RMS or from any nominal
        // value here.
        return trend.V_RMS_UNDER[channelIndex];
    }
    public static double? Get_V_RMS_OVER(int channelIndex, PQDifTrendRecord trend)
    {
        // The over-deviation value comes from its own collection and is not computed from the
        // under-deviation value.
        return trend.V_RMS_OVER[channelIndex];
    }
    public static double? Get_V_THD(int channelIndex, PQDifTrendRecord trend)
    {
        // The voltage THD for the phase is returned as stored, with no scaling or unit change.
        return trend.V_THD[channelIndex];
    }
    public static double? Get_V_THD_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        // The THD minimum and maximum use the same per-phase indexing, each against its own
        // collection's length.
        return trend.V_THD_MIN[channelIndex];
    }
    public static double? Get_V_THD_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.V_THD_MAX[channelIndex];
    }
    public static double? Get_CREST_FACTOR(int channelIndex, PQDifTrendRecord trend)
    {
        // The crest factor is read per phase, with the same bounds rule as the other indexed
        // getters.
        return trend.CREST_FACTOR[channelIndex];
    }
    public static double? Get_CREST_FACTOR_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        // The crest-factor minimum and maximum come from separate collections, so each can fail or
        // succeed on its own index check.
        return trend.CREST_FACTOR_MIN[channelIndex];
    }
    public static double? Get_CREST_FACTOR_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.CREST_FACTOR_MAX[channelIndex];
    }
    /// <summary>
    /// The sequence components (positive, negative, zero) and unbalance values are held once per
    /// record, so channelIndex plays no part here or in the getters that follow down to
    /// V_UNBALANCE_MAX.
    /// </summary>
    public static double? Get_V_POS_MAG(int channelIndex, PQDifTrendRecord trend)
    {
        // Magnitude and angle are read from two separate fields. The getters never combine them
        // into one value.
        return trend.V_POS_MAG;
    }
    public static double? Get_V_POS_ANG(int channelIndex, PQDifTrendRecord trend)
    {
        // The angle is returned as stored, with no conversion between degrees and radians here.
        return trend.V_POS_ANG;
    }
    public static double? Get_V_NEG_MAG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.V_NEG_MAG;
    }
    public static double? Get_V_NEG_ANG(int channelIndex, PQDifTrendRecord trend)
    {
        // The negative-sequence angle comes from its own field, just like the positive one.
        return trend.V_NEG_ANG;
    }
    public static double? Get_V_ZERO_MAG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.V_ZERO_MAG;
    }
    public static double? Get_V_ZERO_ANG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.V_ZERO_ANG;
    }
    public static double? Get_V_UNBALANCE(int channelIndex, PQDifTrendRecord trend)
    {
        // The unbalance is read as stored. It is not computed here from the negative- and
        // positive-sequence magnitudes above.
        return trend.V_UNBALANCE;
    }
    public static double? Get_V_UNBALANCE_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        // The unbalance minimum and maximum are whole-record values too, so they give the same
        // result for every index.
        return trend.V_UNBALANCE_MIN;
    }
    public static double? Get_V_UNBALANCE_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.V_UNBALANCE_MAX;
    }
    /// <summary>
    /// Each of the three flicker series has its own per-phase collection. channelIndex must be in
    /// range for whichever collection is read.
    /// </summary>
    public static double? Get_FLICKER(int channelIndex, PQDifTrendRecord trend)
    {
        // The plain flicker value is indexed on the FLICKER collection, independently of the PST
        // and PLT collections.
        return trend.FLICKER[channelIndex];
    }
    public static double? Get_FLICKER_PST(int channelIndex, PQDifTrendRecord trend)
    {
        // The short-term flicker is read from FLICKER_PST, not derived from the plain FLICKER
        // values.
        return trend.FLICKER_PST[channelIndex];
    }
    public static double? Get_FLICKER_PLT(int channelIndex, PQDifTrendRecord trend)
    {
        // The long-term flicker is read as stored from FLICKER_PLT. It is not computed here from
        // any set of short-term values.
        return trend.FLICKER_PLT[channelIndex];
    }
    public static double? Get_I_RMS(int channelIndex, PQDifTrendRecord trend)
    {
        // The current RMS values use the same per-phase indexing as the voltage ones, but against
        // the I_RMS collection's length.
        return trend.I_RMS[channelIndex];
    }
    public static double? Get_I_RMS_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        // The current RMS minimum has its own collection and its own bounds check.
        return trend.I_RMS_MIN[channelIndex];
    }
    public static double? Get_I_RMS_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_RMS_MAX[channelIndex];
    }
    public static double? Get_I_THD(int channelIndex, PQDifTrendRecord trend)
    {
        // The current THD is read per phase as stored.
        return trend.I_THD[channelIndex];
    }
    public static double? Get_I_THD_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_THD_MIN[channelIndex];
    }
    public static double? Get_I_THD_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_THD_MAX[channelIndex];
    }
    public static double? Get_I_TDD(int channelIndex, PQDifTrendRecord trend)
    {
        // TDD is read from its own collection and is not converted from THD here.
        return trend.I_TDD[channelIndex];
    }
    public static double? Get_I_TDD_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        // The TDD minimum and maximum each index their own collections, so their lengths can
        // differ from I_TDD.
        return trend.I_TDD_MIN[channelIndex];
    }
    public static double? Get_I_TDD_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_TDD_MAX[channelIndex];
    }
    /// <summary>
    /// The current sequence components and current unbalance are whole-record values, so
    /// channelIndex is ignored, as it is for the voltage ones.
    /// </summary>
    public static double? Get_I_POS_MAG(int channelIndex, PQDifTrendRecord trend)
    {
        // The current sequence magnitudes and angles each read one field and ignore the index.
        // Index 0 and index 3 give the same value.
        return trend.I_POS_MAG;
    }
    public static double? Get_I_POS_ANG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_POS_ANG;
    }
    public static double? Get_I_NEG_MAG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_NEG_MAG;
    }
    public static double? Get_I_NEG_ANG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_NEG_ANG;
    }
    public static double? Get_I_ZERO_MAG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_ZERO_MAG;
    }
    public static double? Get_I_ZERO_ANG(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_ZERO_ANG;
    }
    public static double? Get_I_UNBALANCE(int channelIndex, PQDifTrendRecord trend)
    {
        // The current unbalance is returned as stored, not computed from the current sequence
        // magnitudes.
        return trend.I_UNBALANCE;
    }
    public static double? Get_I_UNBALANCE_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_UNBALANCE_MIN;
    }
    public static double? Get_I_UNBALANCE_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.I_UNBALANCE_MAX;
    }
    public static double? Get_K_FACTOR(int channelIndex, PQDifTrendRecord trend)
    {
        // The K factor is read per phase, with the same indexer bounds rule.
        return trend.K_FACTOR[channelIndex];
    }
    public static double? Get_K_FACTOR_MIN(int channelIndex, PQDifTrendRecord trend)
    {
        // The K-factor minimum and maximum are separate collections, each bounded on its own.
        return trend.K_FACTOR_MIN[channelIndex];
    }
    public static double? Get_K_FACTOR_MAX(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.K_FACTOR_MAX[channelIndex];
    }
    /// <summary>
    /// Each power quantity comes as a per-phase getter plus a _TOTAL getter. The total is read from
    /// its own field and is not summed from the phases here, so it can differ from the sum of the
    /// per-phase values.
    /// </summary>
    public static double? Get_P(int channelIndex, PQDifTrendRecord trend)
    {
        // The per-phase real power is read from P at channelIndex.
        return trend.P[channelIndex];
    }
    public static double? Get_P_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        // For example, with P values of 100, 200 and 300 and a stored P_TOTAL of 590, this returns
        // 590, not 600.
        return trend.P_TOTAL;
    }
    public static double? Get_Q(int channelIndex, PQDifTrendRecord trend)
    {
        // The reactive power is read per phase from Q.
        return trend.Q[channelIndex];
    }
    public static double? Get_Q_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        // Q_TOTAL comes from its own field, like P_TOTAL.
        return trend.Q_TOTAL;
    }
    public static double? Get_S(int channelIndex, PQDifTrendRecord trend)
    {
        // The apparent power is read per phase from S, not computed from P and Q here.
        return trend.S[channelIndex];
    }
    public static double? Get_S_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        // S_TOTAL is returned as stored, not computed from P_TOTAL and Q_TOTAL.
        return trend.S_TOTAL;
    }
    public static double? Get_P_ANGLE(int channelIndex, PQDifTrendRecord trend)
    {
        // The power angle is read per phase as stored, not derived from P and Q.
        return trend.P_ANGLE[channelIndex];
    }
    public static double? Get_P_ANGLE_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.P_ANGLE_TOTAL;
    }
    public static double? Get_P_FACTOR(int channelIndex, PQDifTrendRecord trend)
    {
        // The power factor is read per phase as stored, not computed as P divided by S.
        return trend.P_FACTOR[channelIndex];
    }
    public static double? Get_P_FACTOR_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        // The total power factor is read from its own field, not derived from P_TOTAL and S_TOTAL.
        return trend.P_FACTOR_TOTAL;
    }
    /// <summary>
    /// The fundamental-only power values follow the same per-phase and total split as the full
    /// power values above.
    /// </summary>
    public static double? Get_P_FUND(int channelIndex, PQDifTrendRecord trend)
    {
        // The fundamental-only values come from the _FUND collections, separate from the
        // full-value collections above.
        return trend.P_FUND[channelIndex];
    }
    public static double? Get_P_FUND_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        // The fundamental totals are single fields and ignore channelIndex, like the full-value
        // totals.
        return trend.P_FUND_TOTAL;
    }
    public static double? Get_Q_FUND(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.Q_FUND[channelIndex];
    }
    public static double? Get_Q_FUND_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.Q_FUND_TOTAL;
    }
    public static double? Get_S_FUND(int channelIndex, PQDifTrendRecord trend)
    {
        // The fundamental apparent power is read per phase as stored.
        return trend.S_FUND[channelIndex];
    }
    public static double? Get_S_FUND_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        return trend.S_FUND_TOTAL;
    }
    public static double? Get_P_ANGLE_FUND(int channelIndex, PQDifTrendRecord trend)
    {
        // The fundamental power angle is read per phase from P_ANGLE_FUND.
        return trend.P_ANGLE_FUND[channelIndex];
    }
    public static double? Get_P_ANGLE_FUND_TOTAL(int channelIndex, PQDifTrendRecord trend)
    {
        // The last total getter. Like every _TOTAL getter here, it ignores channelIndex.
        return trend.P_ANGLE_FUND_TOTAL;
    }
}

/// <summary>
/// Harmonic-trend records expose only the flags and the RMS voltage and current with their minima
/// and maxima. Channels outside this set have no getter for this record type.
/// </summary>
internal static class PQDifDataEncoderHelperHarm
{
    /// <summary>
    /// The signature matches TrendColumnGetterDelegate except for the record type. Because both
    /// helpers are imported with using static, a call to a shared name such as Get_V_RMS binds by
    /// the type of the second argument.
    /// </summary>
    public delegate double? TrendHarmColumnGetterDelegate(int channelIndex, PQDifTrendHarmRecord trendHarm);

    /// <summary>
    /// Same rule as the trend-record version: a null flag stays null, and any other value is cast
    /// to double.
    /// </summary>
    public static double? Get_IEC_CONF_FLAG(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        // The flag is read from the harmonic record's IecTrendFlag, not from any trend record.
        var value = trendHarm.IecTrendFlag;
        // The conditional is target-typed to double?, so a missing flag returns null and a present
        // one is widened to double.
        return (value == null) ? null : (double)value;
    }

    /// <summary>
    /// The flicker flag uses the same null-preserving conversion as the conformance flag, reading
    /// the harmonic record's IecFlickerFlag.
    /// </summary>
    public static double? Get_IEC_FLICKER_LT_FLAG(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        var value = trendHarm.IecFlickerFlag;
        return (value == null) ? null : (double)value;
    }

    /// <summary>
    /// channelIndex must be a valid index into this record's V_RMS. The bound comes from the
    /// harmonic record, not from the trend record.
    /// </summary>
    public static double? Get_V_RMS(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        // For example, if this record's V_RMS holds three elements, index 3 fails even when a
        // trend record for the same moment holds four.
        return trendHarm.V_RMS[channelIndex];
    }
    public static double? Get_V_RMS_MIN(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        // The harmonic record's V_RMS_MIN is indexed independently of its V_RMS.
        return trendHarm.V_RMS_MIN[channelIndex];
    }
    public static double? Get_V_RMS_MAX(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        // The harmonic record's V_RMS_MAX has its own length and its own bounds check.
        return trendHarm.V_RMS_MAX[channelIndex];
    }
    public static double? Get_I_RMS(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        // The current RMS on the harmonic record follows the same per-phase rule as the voltage
        // RMS.
        return trendHarm.I_RMS[channelIndex];
    }
    public static double? Get_I_RMS_MIN(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        // The minimum current RMS comes from its own collection on the harmonic record.
        return trendHarm.I_RMS_MIN[channelIndex];
    }
    public static double? Get_I_RMS_MAX(int channelIndex, PQDifTrendHarmRecord trendHarm)
    {
        // The maximum current RMS is indexed against the harmonic record's I_RMS_MAX length.
        return trendHarm.I_RMS_MAX[channelIndex];
    }
}
