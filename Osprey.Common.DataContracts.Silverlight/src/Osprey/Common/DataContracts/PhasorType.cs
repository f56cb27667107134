/*
 * Phasor kinds numbered 1 to 3; marked Serializable but not as a data contract.
 */
namespace Osprey.Common.DataContracts
{
    using System;

    [Serializable]
    public enum PhasorType
    {
        Channel = 1,

        DualSequence = 2,

        SingleSequence = 3,
    }
}
