/*
 * Lists receive-quality bands 0 to 7, whose numeric values equal the band number, plus Unknown at
 * 8.
 */
namespace Osprey.Common.DataContracts
{
    public enum BerRxQualityBands
    {
        RxQuality_0 = 0,
        RxQuality_1,
        RxQuality_2,
        RxQuality_3,
        RxQuality_4,
        RxQuality_5,
        RxQuality_6,
        RxQuality_7,
        RxQuality_Unknown
    }
}
