/*
 * One appendix table row: an assessment date, a text of date ranges, and five non-nullable
 * statistics ordered from maximum down to minimum.
 */
using System;

namespace Osprey.Light.Reports.Sources
{
    public class AppendixTableSource
    {
        #region Properties
        public DateTime AssessmentDate { get; set; }
        public string DateRanges { get; set; }
        public decimal Maximum { get; set; }
        public decimal Highest95 { get; set; }
        public decimal Average { get; set; }
        public decimal Lowest95 { get; set; }
        public decimal Minimum { get; set; }
        #endregion
    }
}
