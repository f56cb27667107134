/*
 * Carries a single integer harmonic number as one row.
 */
namespace Osprey.Light.Reports.Sources
{
    public class HarmonicListSource
    {
        #region Properties
        public int HarmonicNumber { get; set; }
        #endregion
    }
}
