/*
 * Groups of event monitors are numbered implicitly from Unknown at 0, so each member's value is
 * its position; for example UserDefined is 33 and SynchroPhasorRawFrequency is 39. Inserting or
 * reordering members changes the value of every later member.
 */
namespace Osprey.Common.DataContracts
{
    public enum MonitorGroupType
    {
        Unknown = 0,
        ThreePhaseVoltageDipOrSwell,
        ThreePhaseVoltageDipOrSwellAlt,
        ThreePhaseMovingAverageVoltageDipOrSwell,
        ThreePhaseMovingAverageVoltageDipOrSwellAlt,
        VoltageDipOrSwell,
        VoltageDipOrSwellAlt,
        MovingAverageVoltageDipOrSwell,
        MovingAverageVoltageDipOrSwellAlt,
        /// <summary>
        /// CurrentExceedance is 9 here but 3 in PQEventTypes, because the eight dip/swell groups
        /// take 1 to 8; the two enums share names, not values, so map between them by name.
        /// </summary>
        CurrentExceedance,
        SignificantVoltageChange,
        SignificantCurrentChange,
        VoltageDistortion,
        VoltageUnbalance,
        VoltageSpike,
        VoltageFastTransient,
        OverUnderFreqOnBlock,
        VoltageRegulation,
        TrendVoltageDistortion,
        TrendVoltageUnbalance,
        MainsSignalling,
        Timer,
        ThreePhaseVoltageInterruption,
        SignalDetection,
        DigitalIO,
        TwoOutOfThreePhaseVoltageInterruption,
        RapidVoltageChange,
        BlockHarmonic,
        SystemEvent,
        SmallSignalsV,
        SmallSignalsI,
        HyperTransient,
        PowerFactorDip,
        UserDefined,
        Custom,
        RapidVoltagePhaseChange,
        RocofExceedance,
        OscillationPhasorVoltage,
        AltVoltExceedance,
        SynchroPhasorRawFrequency
    }
}
