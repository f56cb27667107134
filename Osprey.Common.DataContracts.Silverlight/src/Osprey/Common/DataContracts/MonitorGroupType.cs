/*
 * Kinds of monitor group: voltage dips and swells in three-phase and single-phase forms, each with
 * moving-average and Alt variants, plus other power-quality triggers, timers and digital IO.
 */
namespace Osprey.Common.DataContracts
{
    public enum MonitorGroupType
    {
        Unknown = 0x00,
        /// <summary>
        /// Values follow declaration order from 1, so inserting a member renumbers every later one;
        /// ThreePhaseVoltageDipOrSwell is 1 and SystemEvent is 28.
        /// </summary>
        ThreePhaseVoltageDipOrSwell,
        ThreePhaseVoltageDipOrSwellAlt,
        ThreePhaseMovingAverageVoltageDipOrSwell,
        ThreePhaseMovingAverageVoltageDipOrSwellAlt,
        VoltageDipOrSwell,
        VoltageDipOrSwellAlt,
        MovingAverageVoltageDipOrSwell,
        MovingAverageVoltageDipOrSwellAlt,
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
    }
}
