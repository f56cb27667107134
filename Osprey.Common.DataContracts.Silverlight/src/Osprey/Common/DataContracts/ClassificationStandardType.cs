/*
 * Names a classification standard; Unknown is 0 and Unclassified is 3.
 */
namespace Osprey.Common.DataContracts
{
    public enum ClassificationStandardType
    {
        Unknown,
        NRS048_2007,
        EN50160_2010,
        Unclassified
    }
}
