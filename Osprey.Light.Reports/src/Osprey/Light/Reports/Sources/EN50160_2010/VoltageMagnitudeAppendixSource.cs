/*
 * Per-assessment-date appendix row holding six decimals: two band figures, as named in the
 * property suffixes, for each of channels V1, V2 and V3.
 */
using System;

namespace Osprey.Light.Reports.Sources.EN50160_2010
{
    public class VoltageMagnitudeAppendixSource
    {
        #region Properties
        public DateTime AssessmentDate { get; set; }
        public decimal PCT_90_110_V1 { get; set; }
        public decimal PCT_90_110_V2 { get; set; }
        public decimal PCT_90_110_V3 { get; set; }
        public decimal PCT_85_110_115_V1 { get; set; }
        public decimal PCT_85_110_115_V2 { get; set; }
        public decimal PCT_85_110_115_V3 { get; set; }
        #endregion
    }
}
