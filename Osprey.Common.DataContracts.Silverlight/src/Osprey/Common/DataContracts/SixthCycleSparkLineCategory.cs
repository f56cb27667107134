/*
 * Sparkline categories Vrms, Irms, Ptotal and Qtotal, numbered 0 to 3.
 */
namespace Osprey.Common.DataContracts
{
    public enum SixthCycleSparkLineCategory
    {
        Vrms,

        Irms,

        Ptotal,

        Qtotal,
    }
}
