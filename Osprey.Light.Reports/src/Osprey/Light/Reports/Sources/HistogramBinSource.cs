/*
 * One histogram bin for a series: left and right edges, an x position, a y value and a cumulative
 * y value.
 */
namespace Osprey.Light.Reports.Sources
{
    public class HistogramBinSource
    {
        #region Properties
        public int Series { get; set; }
        public decimal Left { get; set; }
        public decimal Right { get; set; }
        public decimal XValue { get; set; }
        public decimal YValue { get; set; }
        public decimal YValueCumalative { get; set; }
        #endregion
    }
}
