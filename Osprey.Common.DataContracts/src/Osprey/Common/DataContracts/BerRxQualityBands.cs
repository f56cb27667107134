/*
 * RxQuality_0 to RxQuality_7 each carry their own digit as value, and 8 stands for
 * RxQuality_Unknown.
 */
namespace Osprey.Common.DataContracts
{
    public enum BerRxQualityBands
    {
        RxQuality_0 = 0,
        RxQuality_1 = 1,
        RxQuality_2 = 2,
        RxQuality_3 = 3,
        RxQuality_4 = 4,
        RxQuality_5 = 5,
        RxQuality_6 = 6,
        RxQuality_7 = 7,
        RxQuality_Unknown = 8
    }
}
