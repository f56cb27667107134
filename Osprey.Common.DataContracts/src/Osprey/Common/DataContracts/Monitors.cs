/*
 * Individual monitors with explicit values from Unknown (0) to VPACTMONITOR (111). Most kinds come
 * in per-channel runs of consecutive values, so channel n sits at the run's first value plus n -
 * 1. Some kinds have a single member, such as BlockVUnbalance (37), BlockFrequency (46) and
 * TrendVUnbalance (55). Because values are explicit, new members need fresh numbers and existing
 * ones keep theirs.
 */
using System.Diagnostics.CodeAnalysis;

namespace Osprey.Common.DataContracts
{
    public enum Monitors
    {
        //when adding a new montior. Update this as well.NetLib\Lib\monitorguitypes.cs
        Unknown = 0,
        ThreePhaseVolt = 1,
        ThreePhaseVoltAlt = 2,
        ThreePhaseVoltMovAve = 3,
        ThreePhaseVoltMovAveAlt = 4,
        /// <summary>
        /// Each voltage channel pairs a monitor with its Alt at consecutive values, e.g.
        /// Channel2Volt 7 and Channel2VoltAlt 8. Channel4Volt (11) has no Alt, and LevelDetection
        /// takes 12 before the moving-average pairs.
        /// </summary>
        Channel1Volt = 5,
        Channel1VoltAlt = 6,
        Channel2Volt = 7,
        Channel2VoltAlt = 8,
        Channel3Volt = 9,
        Channel3VoltAlt = 10,
        Channel4Volt = 11,
        LevelDetection = 12,
        Channel1VoltMovAve = 13,
        Channel1VoltMovAveAlt = 14,
        Channel2VoltMovAve = 15,
        Channel2VoltMovAveAlt = 16,
        Channel3VoltMovAve = 17,
        Channel3VoltMovAveAlt = 18,
        Channel4VoltMovAve = 19,
        Channel4VoltMovAveAlt = 20,
        /// <summary>
        /// Runs of four follow, one member per channel: CurrentExceedance 21–24,
        /// SignificantVoltChange 25–28, SignificantCurrentChange 29–32, BlockVThd 33–36, VSpike
        /// 38–41 and VFastTransient 42–45; for example VSpike3 is 38 + 2 = 40.
        /// </summary>
        CurrentExceedance1 = 21,
        CurrentExceedance2 = 22,
        CurrentExceedance3 = 23,
        CurrentExceedance4 = 24,
        SignificantVoltChange1 = 25,
        SignificantVoltChange2 = 26,
        SignificantVoltChange3 = 27,
        SignificantVoltChange4 = 28,
        SignificantCurrentChange1 = 29,
        SignificantCurrentChange2 = 30,
        SignificantCurrentChange3 = 31,
        SignificantCurrentChange4 = 32,
        BlockVThd1 = 33,
        BlockVThd2 = 34,
        BlockVThd3 = 35,
        BlockVThd4 = 36,
        BlockVUnbalance = 37,
        VSpike1 = 38,
        VSpike2 = 39,
        VSpike3 = 40,
        VSpike4 = 41,
        VFastTransient1 = 42,
        VFastTransient2 = 43,
        VFastTransient3 = 44,
        VFastTransient4 = 45,
        BlockFrequency = 46,
        TrendVReg1 = 47,
        TrendVReg2 = 48,
        TrendVReg3 = 49,
        TrendVReg4 = 50,
        TrendVThd1 = 51,
        TrendVThd2 = 52,
        TrendVThd3 = 53,
        TrendVThd4 = 54,
        TrendVUnbalance = 55,
        MainsSignalling = 56,
        Timer = 57,
        ThreePhaseVoltageInterruption = 58,
        DigitalIoMonitor = 59,
        TwoOutOfThreePhaseVoltageInterruption = 60,
        PowerFactorDip = 61,
        RapidVoltageChangeMonitor = 62,
        VPctDeclBlockHarmMonitor = 63,
        TimeSyncLost = 64,
        MemoryFull = 65,
        VoltageAnomaly = 66,

        /// <summary>
        /// Keeps value 67 while marked obsolete, so a stored 67 still maps to a name.
        /// </summary>
        [System.Obsolete("Monitors.DigitalIoMonitorExt, is not in use anymore")]
        DigitalIoMonitorExt = 67,

        SmallSignalsMonitorV = 68,
        SmallSignalsMonitorI = 69,

        /// <summary>
        /// Ten user-defined slots take 70 to 79 and ten custom slots take 80 to 89; slot n is 70 +
        /// n or 80 + n, e.g. CustomMonitor3 is 83.
        /// </summary>
        UserDefinedMonitor0 = 70,
        UserDefinedMonitor1 = 71,
        UserDefinedMonitor2 = 72,
        UserDefinedMonitor3 = 73,
        UserDefinedMonitor4 = 74,
        UserDefinedMonitor5 = 75,
        UserDefinedMonitor6 = 76,
        UserDefinedMonitor7 = 77,
        UserDefinedMonitor8 = 78,
        UserDefinedMonitor9 = 79,
        CustomMonitor0 = 80,
        CustomMonitor1 = 81,
        CustomMonitor2 = 82,
        CustomMonitor3 = 83,
        CustomMonitor4 = 84,
        CustomMonitor5 = 85,
        CustomMonitor6 = 86,
        CustomMonitor7 = 87,
        CustomMonitor8 = 88,
        CustomMonitor9 = 89,
        HyperTransientVDelta = 90,
        HyperTransientVAbs = 91,
        RapidVoltagePhaseAngleChange = 92,
        RocofExceedance = 93,
        /// <summary>
        /// OscillationPhasorV1 to V3 are 94 to 96. The P and Q monitors for channels 1 and 2 come
        /// later at 99 to 102, after AltVoltExceedance and SynchroPhasorRawFreq.
        /// </summary>
        OscillationPhasorV1 = 94,
        OscillationPhasorV2 = 95,
        OscillationPhasorV3 = 96,
        AltVoltExceedance = 97,
        SynchroPhasorRawFreq = 98,

        OscillationPhasorP1 = 99,
        OscillationPhasorQ1 = 100,
        OscillationPhasorP2 = 101,
        OscillationPhasorQ2 = 102,

        /// <summary>
        /// Monitors of events read from PQDIF files: periodic (statistical) and external triggers.
        /// </summary>
        PowerQuality = 103,
        WirelessFault = 104,

        /// <summary>
        /// Monitors of the Italian regulation exports: current sags by duration class, current
        /// thresholds, the dip minimum that follows a current threshold, and the voltage phase-angle change.
        /// </summary>
        IASAGMOMENTARY = 105,
        IASAGTEMPORARY = 106,
        IASAGLONGTERM = 107,
        IRMSMomentaryLowThreshold = 108,
        IRMSMomentaryHighThreshold = 109,
        VoltageDipMinimumEvent = 110,
        VPACTMONITOR = 111,
    }
}
