/*
 * Spark-line quantities with explicit values 0 to 5, with Vrms first.
 */
namespace Osprey.Common.DataContracts
{
    public enum SixthCycleSparkLineCategory
    {
        Vrms = 0,
        Irms = 1,
        Ptotal = 2,
        Qtotal = 3,
        Freq = 4,
        Angle = 5
    }
}
