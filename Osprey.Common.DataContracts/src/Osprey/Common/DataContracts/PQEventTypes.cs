/*
 * PQ event types with explicit values 0 to 31, marked with a Translation attribute that names
 * "EventTypes".
 */
namespace Osprey.Common.DataContracts
{
    [Translation("EventTypes")]
    public enum PQEventTypes
    {
        Unknown = 0,
        ThreePhaseVoltageDipOrSwell = 1,
        SinglePhaseVoltageDipOrSwell = 2,
        CurrentExceedance = 3,
        SignificantVoltageChange = 4,
        SignificantCurrentChange = 5,
        VoltageDistortion = 6,
        VoltageUnbalance = 7,
        VoltageSpike = 8,
        VoltageFastTransient = 9,
        OverUnderFreqOnBlock = 10,
        VoltageRegulation = 11,
        MainsSignalling = 12,
        Timer = 13,
        ThreePhaseVoltageInterruption = 14,
        SignalDetection = 15,
        DigitalIO = 16,
        TwoOutOfThreePhaseVoltageInterruption = 17,
        RapidVoltageChange = 18,
        BlockHarmonic = 19,
        /// <summary>
        /// Named System here but SystemEvent in MonitorGroupType, so a mapping by name must pair
        /// these two explicitly.
        /// </summary>
        System = 20,
        SmallSignalsV = 21,
        SmallSignalsI = 22,
        HyperTransient = 23,
        PowerFactorDip = 24,
        UserDefined = 25,
        Custom = 26,
        RapidVoltagePhaseChange = 27,
        RocofExceedance = 28,
        OscillationPhasorVoltage = 29,
        AltVoltExceedance = 30,
        /// <summary>
        /// OverUnderFreqOnPhasor (31) has no member of the same name in MonitorGroupType, while
        /// that enum's SynchroPhasorRawFrequency has none here.
        /// </summary>
        OverUnderFreqOnPhasor = 31
    }
}
