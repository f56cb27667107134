using Osprey.Common.DataContracts;
using PQDif.Data;
using PQDif.Logical;
using PQDif.Tag;
using AllOptions = PQDif.Tag.PQDifTagOptions.AllOptions;

namespace PQDif.Util;

/// <summary>
/// Mappings between the meter's model (topology, channels 0..3, Monitors) and PQDIF tags, shared by
/// the data encoder and decoder so that what one writes the other reads back.
/// </summary>
public static class PQDifUtil
{
    /// <summary>
    /// DeltaPhaseCurrent counts as delta here, so it gets L-L phases in GetPhase and an unscaled
    /// voltage nominal in GetMonitorNominal, just like Delta.
    /// </summary>
    private static bool IsDelta(MeterPointTopologyEnum topology) =>
        topology == MeterPointTopologyEnum.Delta || topology == MeterPointTopologyEnum.DeltaPhaseCurrent;

    /// <summary>
    /// Phase of measurement channel 0..3: L-N phases for star and single phase, L-L phases for delta;
    /// channel 3 is neutral-ground; any other index has no phase.
    /// </summary>
    public static AllOptions.TagPhaseIDOption GetPhase(MeterPointTopologyEnum topology, int channelIndex)
    {
        // Channel 3 is neutral-ground for every topology, and negative or larger indexes give
        // ID_PHASE_NONE.
        switch (channelIndex)
        {
            case 0: return IsDelta(topology) ? AllOptions.TagPhaseIDOption.ID_PHASE_AB : AllOptions.TagPhaseIDOption.ID_PHASE_AN;
            case 1: return IsDelta(topology) ? AllOptions.TagPhaseIDOption.ID_PHASE_BC : AllOptions.TagPhaseIDOption.ID_PHASE_BN;
            case 2: return IsDelta(topology) ? AllOptions.TagPhaseIDOption.ID_PHASE_CA : AllOptions.TagPhaseIDOption.ID_PHASE_CN;
            case 3: return AllOptions.TagPhaseIDOption.ID_PHASE_NG;
            default: return AllOptions.TagPhaseIDOption.ID_PHASE_NONE;
        }
    }

    /// <summary>Measurement channel 0..3 of a phase, or -1 for totals, sequences and the like.</summary>
    public static int GetChannelIndex(AllOptions.TagPhaseIDOption phase)
    {
        // An L-N phase and its L-L partner give the same channel, so GetPhase followed by this
        // returns the index for any topology. The phase itself can't be rebuilt without the
        // topology.
        switch (phase)
        {
            case AllOptions.TagPhaseIDOption.ID_PHASE_AN:
            case AllOptions.TagPhaseIDOption.ID_PHASE_AB:
                return 0;
            case AllOptions.TagPhaseIDOption.ID_PHASE_BN:
            case AllOptions.TagPhaseIDOption.ID_PHASE_BC:
                return 1;
            case AllOptions.TagPhaseIDOption.ID_PHASE_CN:
            case AllOptions.TagPhaseIDOption.ID_PHASE_CA:
                return 2;
            case AllOptions.TagPhaseIDOption.ID_PHASE_NG:
                return 3;
            default:
                return -1;
        }
    }

    /// <summary>Digital I/O channel 1, 2, ... as the general phases 1, 2, ...</summary>
    public static AllOptions.TagPhaseIDOption GetGeneralTagPhaseID(int channel)
    {
        // This assumes the general phase ids are consecutive and channels start at 1. For example,
        // channel 3 gives ID_PHASE_GENERAL_1 + 2.
        return (AllOptions.TagPhaseIDOption)((int)AllOptions.TagPhaseIDOption.ID_PHASE_GENERAL_1 + channel - 1);
    }

    /// <summary>The physical connection written to the monitor settings, or null for DC.</summary>
    public static AllOptions.TagSettingPhysicalConnectionOption? GetTopology(MeterPointTopologyEnum topology)
    {
        // DC and any other topology give null, so no physical connection is written for them.
        switch (topology)
        {
            case MeterPointTopologyEnum.Star: return AllOptions.TagSettingPhysicalConnectionOption.ID_3ELMENT_WYE;
            case MeterPointTopologyEnum.Delta: return AllOptions.TagSettingPhysicalConnectionOption.ID_3ELEMENT_DELTA;
            case MeterPointTopologyEnum.DeltaPhaseCurrent: return AllOptions.TagSettingPhysicalConnectionOption.ID_2ELEMENT_DELTA;
            case MeterPointTopologyEnum.SinglePhase: return AllOptions.TagSettingPhysicalConnectionOption.ID_SINGLE_PHASE;
            default: return null;
        }
    }

    /// <summary>
    /// Topology of a data source: from the physical connection of its first monitor settings that
    /// name one, otherwise from the phases of its channels (any L-L phase means delta).
    /// </summary>
    public static MeterPointTopologyEnum GetTopology(PQDifDataSourceRecord dataSource)
    {
        foreach (PQDifMonitorSettingsObservations settingsObservations in dataSource.MonitorSettingsObservations)
        {
            // When TagRecMonitorSettings is null, the switch value is null and matches no case, so
            // the loop moves on to the next settings.
            switch (settingsObservations.TagRecMonitorSettings?.TagSettingPhysicalConnection)
            {
                case AllOptions.TagSettingPhysicalConnectionOption.ID_3ELMENT_WYE:
                // Both wye kinds read back as Star, but Star is always written as ID_3ELMENT_WYE,
                // so a 2.5-element file does not round-trip.
                case AllOptions.TagSettingPhysicalConnectionOption.ID_2_5ELEMENT_WYE:
                    return MeterPointTopologyEnum.Star;
                case AllOptions.TagSettingPhysicalConnectionOption.ID_3ELEMENT_DELTA:
                    return MeterPointTopologyEnum.Delta;
                case AllOptions.TagSettingPhysicalConnectionOption.ID_2ELEMENT_DELTA:
                    return MeterPointTopologyEnum.DeltaPhaseCurrent;
                case AllOptions.TagSettingPhysicalConnectionOption.ID_SINGLE_PHASE:
                    return MeterPointTopologyEnum.SinglePhase;
            }
        }

        // Without a recognised connection, single-phase and DC sources come back as Star.
        // DeltaPhaseCurrent can never be inferred here.
        bool delta = dataSource.TagOneChannelDefn.Any(c => c.TagPhaseID == AllOptions.TagPhaseIDOption.ID_PHASE_AB ||
            c.TagPhaseID == AllOptions.TagPhaseIDOption.ID_PHASE_BC || c.TagPhaseID == AllOptions.TagPhaseIDOption.ID_PHASE_CA);
        return delta ? MeterPointTopologyEnum.Delta : MeterPointTopologyEnum.Star;
    }

    /// <summary>
    /// Harmonic order of a channel instance: its channel frequency over the meter point's
    /// frequency, or null for a channel without one.
    /// </summary>
    public static decimal? GetHarmonicNumber(PQDifMeterPointRecord meterPoint, PQDifChannelInstanceRecord channelInstance)
    {
        // The zero check avoids a decimal division by zero.
        if (!channelInstance.TagChannelFrequency.HasValue || meterPoint.Frequency == 0)
            return null;

        // For example, 150 Hz over 50 Hz gives 3.000, and 175 Hz over 60 Hz gives 2.917.
        return Math.Round((decimal)channelInstance.TagChannelFrequency.Value / meterPoint.Frequency, 3);
    }

    /// <summary>
    /// The measurement channel 0..3 a monitor watches; -1 for monitors over the three phases; null
    /// for monitors of no channel.
    /// </summary>
    public static int? GetMonitorChannel(Monitors monitor)
    {
        switch (monitor)
        {
            case Monitors.ThreePhaseVolt:
            case Monitors.ThreePhaseVoltAlt:
            case Monitors.ThreePhaseVoltMovAve:
            case Monitors.ThreePhaseVoltMovAveAlt:
            case Monitors.ThreePhaseVoltageInterruption:
            case Monitors.TwoOutOfThreePhaseVoltageInterruption:
                return -1;
            case Monitors.Channel1Volt: case Monitors.Channel1VoltAlt: case Monitors.Channel1VoltMovAve: case Monitors.Channel1VoltMovAveAlt:
                return 0;
            case Monitors.Channel2Volt: case Monitors.Channel2VoltAlt: case Monitors.Channel2VoltMovAve: case Monitors.Channel2VoltMovAveAlt:
                return 1;
            case Monitors.Channel3Volt: case Monitors.Channel3VoltAlt: case Monitors.Channel3VoltMovAve: case Monitors.Channel3VoltMovAveAlt:
                return 2;
            case Monitors.Channel4Volt: case Monitors.Channel4VoltMovAve: case Monitors.Channel4VoltMovAveAlt:
                return 3;
        }

        // Monitors declared as four consecutive per-channel members.
        foreach (Monitors first in new[] { Monitors.CurrentExceedance1, Monitors.SignificantVoltChange1, Monitors.SignificantCurrentChange1,
                     Monitors.BlockVThd1, Monitors.VSpike1, Monitors.VFastTransient1, Monitors.TrendVReg1, Monitors.TrendVThd1 })
        {
            // Subtracting two Monitors values yields an int, so VSpike3 - VSpike1 = 2 gives
            // channel 2. Inserting or reordering members of Monitors shifts these channels.
            if (monitor >= first && monitor < first + 4)
                return monitor - first;
        }

        // Only V1..V3 exist here, so oscillation phasors map to channels 0..2 and never to
        // neutral.
        if (monitor >= Monitors.OscillationPhasorV1 && monitor <= Monitors.OscillationPhasorV3)
            return monitor - Monitors.OscillationPhasorV1;

        // This covers monitors that are tied to no channel, such as frequency, unbalance, status
        // and Unknown.
        return null;
    }

    /// <summary>Name of the magnitude-duration channel of a monitor's events, or null for Unknown.</summary>
    public static string GetMonitorChannelName(PQDifMeterPointRecord meterPoint, Monitors monitor)
    {
        // The enum member name is the channel name, so renaming a Monitors member changes what is
        // written and what must be matched when reading.
        return monitor == Monitors.Unknown ? null : monitor.ToString();
    }

    public static AllOptions.TagQuantityMeasuredIDOption GetMonitorQuantityMeasuredID(Monitors monitor)
    {
        if (IsCurrentMonitor(monitor))
            return AllOptions.TagQuantityMeasuredIDOption.ID_QM_CURRENT;
        if (IsStatusMonitor(monitor))
            return AllOptions.TagQuantityMeasuredIDOption.ID_QM_STATUS;
        // Current and status are tested first, so a monitor in both sets would be reported as
        // current.
        if (monitor == Monitors.PowerFactorDip || (monitor >= Monitors.OscillationPhasorP1 && monitor <= Monitors.OscillationPhasorQ2))
            return AllOptions.TagQuantityMeasuredIDOption.ID_QM_POWER;
        // Everything else counts as voltage, including frequency and percentage monitors. Their
        // units are settled in GetMonitorQuantityUnitsId.
        return AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE;
    }

    /// <summary>
    /// Frequency and percent are checked before the voltage fallback because those monitors are
    /// classed as voltage. Power and status monitors get ID_QU_NONE.
    /// </summary>
    public static AllOptions.TagQuantityUnitsIDOption GetMonitorQuantityUnitsId(Monitors monitor)
    {
        if (IsCurrentMonitor(monitor))
            return AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS;
        if (IsFrequencyMonitor(monitor))
            return AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ;
        if (IsPercentMonitor(monitor))
            return AllOptions.TagQuantityUnitsIDOption.ID_QU_PERCENT;
        if (GetMonitorQuantityMeasuredID(monitor) == AllOptions.TagQuantityMeasuredIDOption.ID_QM_VOLTAGE)
            return AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS;
        return AllOptions.TagQuantityUnitsIDOption.ID_QU_NONE;
    }

    /// <summary>
    /// Base quantity of a monitor's magnitude: the nominal phase voltage (as the data encoder writes
    /// voltage nominals), the rated current or the supply frequency; null for other units.
    /// </summary>
    public static double? GetMonitorNominal(Monitors monitor, PQDifMeterPointRecord meterPoint)
    {
        switch (GetMonitorQuantityUnitsId(monitor))
        {
            case AllOptions.TagQuantityUnitsIDOption.ID_QU_VOLTS:
                // Star with 400 V gives 400 / √3 ≈ 230.9 V, while Delta keeps 400 V.
                return (double)meterPoint.VoltageLevel * (IsDelta(meterPoint.Topology) ? 1 : 1 / PQDifMath.Sqrt3);
            case AllOptions.TagQuantityUnitsIDOption.ID_QU_AMPS:
                return (double?)meterPoint.RatedCurrent;
            case AllOptions.TagQuantityUnitsIDOption.ID_QU_HERTZ:
                return (double)meterPoint.Frequency;
            // Percent and unitless monitors have no nominal, so callers must cope with null.
            default:
                return null;
        }
    }

    /// <summary>
    /// True when the category's magnitude is the lowest value reached (sags, interruptions), false
    /// when it is the highest (swells, inrush, imbalance, distortion), null otherwise.
    /// </summary>
    public static bool? MonitorMagIsLowerLimit(PQDifGuid category)
    {
        // The two lists share no category, so the test order does not matter. Transients,
        // frequency variation and ID_DISTURB_1159_NONE give null.
        if (LowerLimitCategories.Contains(category))
            return true;
        if (UpperLimitCategories.Contains(category))
            return false;
        return null;
    }

    /// <summary>
    /// IEEE 1159 category of an event: voltage events by residual voltage (per unit) and duration
    /// (0.5 to 30 cycles instantaneous, to 3 s momentary, to 1 min temporary, then long duration),
    /// other monitors by kind.
    /// </summary>
    public static PQDifGuid GetEventCategory(Monitors monitor, int supplyFrequency, double? residual, double durationSeconds)
    {
        // At 50 Hz, 0.5 s is 25 cycles (instantaneous) and 0.7 s is 35 cycles (momentary).
        // Durations under half a cycle, or a supply frequency of 0, also count as instantaneous.
        if (IsRmsVoltageMonitor(monitor))
        {
            double cycles = durationSeconds * supplyFrequency;
            bool instant = cycles <= 30, momentary = durationSeconds <= 3, temporary = durationSeconds <= 60;

            // Without a residual, only short and long duration can be told apart, split at 60 s.
            if (residual == null)
                return temporary ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR : AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR;
            // Residual is per unit, and below 0.1 is an interruption. There is no instantaneous
            // interruption, so interruptions up to 3 s are momentary.
            if (residual < 0.1)
                return momentary ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT
                    : temporary ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT
                    : AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_INTERRUPT;
            if (residual > 1.0)
                return instant ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL
                    : momentary ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL
                    : temporary ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SWELL
                    : AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SWELL;
            // Every residual from 0.1 to 1.0 inclusive lands here, so exactly 1.0 is a sag.
            return instant ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SAG
                : momentary ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SAG
                : temporary ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SAG
                : AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SAG;
        }

        // These range tests rely on the four per-channel members being consecutive in Monitors.
        if (monitor >= Monitors.CurrentExceedance1 && monitor <= Monitors.CurrentExceedance4)
            return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_INRUSH_CURRENT;
        if (monitor >= Monitors.BlockVThd1 && monitor <= Monitors.BlockVThd4)
            return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT;
        if (monitor >= Monitors.VSpike1 && monitor <= Monitors.VSpike4)
            return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_IMPULSIVE;
        if (monitor >= Monitors.VFastTransient1 && monitor <= Monitors.VFastTransient4)
            return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT;

        switch (monitor)
        {
            case Monitors.BlockVUnbalance:
            case Monitors.TrendVUnbalance:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_IMBALANCE;
            case Monitors.BlockFrequency:
            case Monitors.RocofExceedance:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_POWERFREQVARIATION;
            case Monitors.VPctDeclBlockHarmMonitor:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_HARMONIC;
            case Monitors.TimeSyncLost:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TIME_NO_SYNC;
            case Monitors.MemoryFull:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_MEMORY_FULL;
            case Monitors.VoltageAnomaly:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_VOLTAGE_ANOMALY;
            case Monitors.RapidVoltageChangeMonitor:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_VOLTAGEFLUCTUATION;
            default:
                return AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_NONE;
        }
    }

    /// <summary>
    /// Any member added between ThreePhaseVolt and Channel4Volt becomes an RMS voltage monitor, and
    /// so gets sag/swell categories, unless it is excluded like LevelDetection.
    /// </summary>
    private static bool IsRmsVoltageMonitor(Monitors monitor) =>
        monitor >= Monitors.ThreePhaseVolt && monitor <= Monitors.Channel4Volt && monitor != Monitors.LevelDetection ||
        monitor >= Monitors.Channel1VoltMovAve && monitor <= Monitors.Channel4VoltMovAveAlt ||
        monitor == Monitors.ThreePhaseVoltageInterruption || monitor == Monitors.TwoOutOfThreePhaseVoltageInterruption ||
        monitor == Monitors.AltVoltExceedance;

    private static bool IsCurrentMonitor(Monitors monitor) =>
        monitor >= Monitors.CurrentExceedance1 && monitor <= Monitors.CurrentExceedance4 ||
        monitor >= Monitors.SignificantCurrentChange1 && monitor <= Monitors.SignificantCurrentChange4 ||
        monitor == Monitors.SmallSignalsMonitorI;

    private static bool IsStatusMonitor(Monitors monitor) =>
        monitor == Monitors.DigitalIoMonitor || monitor == Monitors.TimeSyncLost || monitor == Monitors.MemoryFull ||
        monitor == Monitors.Timer || monitor == Monitors.WirelessFault;

    private static bool IsFrequencyMonitor(Monitors monitor) =>
        monitor == Monitors.BlockFrequency || monitor == Monitors.RocofExceedance || monitor == Monitors.SynchroPhasorRawFreq;

    /// <summary>
    /// This range takes in every member from BlockVThd1 through BlockVUnbalance, so anything
    /// inserted between them reads as percent.
    /// </summary>
    private static bool IsPercentMonitor(Monitors monitor) =>
        monitor >= Monitors.BlockVThd1 && monitor <= Monitors.BlockVUnbalance ||
        monitor >= Monitors.TrendVThd1 && monitor <= Monitors.TrendVUnbalance ||
        monitor == Monitors.VPctDeclBlockHarmMonitor;

    /// <summary>
    /// Lookups use the PQDifGuid's equality, so categories read from a file match these even though
    /// they are separate instances.
    /// </summary>
    private static readonly PQDifGuid[] LowerLimitCategories =
    {
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SAG,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SAG,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SAG,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SAG,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_INTERRUPT,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT,
    };

    /// <summary>
    /// This list includes categories GetEventCategory never returns, such as DC offset,
    /// interharmonic, noise and notching, so categories read from files also get a direction.
    /// </summary>
    private static readonly PQDifGuid[] UpperLimitCategories =
    {
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SWELL,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SWELL,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_INRUSH_CURRENT,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_IMBALANCE,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_DCOFFSET,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_HARMONIC,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_INTERHARMONIC,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_NOISE,
        AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_NOTCHING,
    };
}
