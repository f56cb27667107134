/*
 * Power-quality event types tagged with a Translation attribute whose argument is EventTypes,
 * numbered in declaration order from Unknown at 0.
 */
using Osprey.Common.DataContracts.Interfaces;

namespace Osprey.Common.DataContracts
{
    [Translation("EventTypes")]
    public enum PQEventTypes
    {
        Unknown = 0,
        /// <summary>
        /// The list has a single SinglePhaseVoltageDipOrSwell and no Alt or moving-average members,
        /// so numbers differ from MonitorGroupType: CurrentExceedance is 3 here but 9 there.
        /// </summary>
        ThreePhaseVoltageDipOrSwell,
        SinglePhaseVoltageDipOrSwell,
        CurrentExceedance,
        SignificantVoltageChange,
        SignificantCurrentChange,
        VoltageDistortion,
        VoltageUnbalance,
        VoltageSpike,
        VoltageFastTransient,
        OverUnderFreqOnBlock,
        VoltageRegulation,
        MainsSignalling,
        Timer,
        ThreePhaseVoltageInterruption,
        SignalDetection,
        DigitalIO,
        TwoOutOfThreePhaseVoltageInterruption,
        RapidVoltageChange,
        BlockHarmonic,
        System,
    }
}
