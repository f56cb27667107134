/*
 * Values start at Channel 1, so DualSequence is 2 and SingleSequence is 3.
 */
using System;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    public enum PhasorType
    {
        Channel = 1,

        DualSequence,

        SingleSequence
    }
}
