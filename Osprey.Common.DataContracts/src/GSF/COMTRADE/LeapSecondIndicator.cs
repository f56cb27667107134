/*
 * Byte-backed leap second states; implicit values run 0 to 3 in declared order.
 */
namespace GSF.COMTRADE;

public enum LeapSecondIndicator : byte
{
    NoLeapSecondAdjustment,
    LeapSecondWasAdded,
    LeapSecondWasSubtracted,
    NoLeapSecondCapacity
}
