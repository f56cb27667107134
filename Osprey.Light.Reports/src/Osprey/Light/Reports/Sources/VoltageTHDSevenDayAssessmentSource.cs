/*
 * Seven-day voltage THD row keyed by type and local assessment date, with nullable MAX, 95, AVG
 * and 95_COMP figures plus missing-data availability; it is not an ISource.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VoltageTHDSevenDayAssessmentSource
    {
        #region Properties
        public string Type { get; set; }
        public DateTime AssessmentDateLocal { get; set; }
        public decimal? VTHD_MAX { get; set; }
        public decimal? VTHD_95 { get; set; }
        public decimal? VTHD_AVG { get; set; }
        public decimal? VTHD_95_COMP { get; set; }
        public decimal? MissingDataAvailability { get; set; }
        #endregion
    }
}
