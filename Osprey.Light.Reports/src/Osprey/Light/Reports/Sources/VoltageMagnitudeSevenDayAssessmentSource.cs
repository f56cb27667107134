/*
 * Seven-day voltage magnitude row per type and local assessment date: nullable RMS MAX, 95, AVG,
 * 05 and MIN figures, compliance figures for the 95 and 05 levels, a maximum limit and
 * missing-data availability. Every value is nullable, so any of them can be left unset.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VoltageMagnitudeSevenDayAssessmentSource
    {
        #region Properties
        public string Type { get; set; }
        public DateTime AssessmentDateLocal { get; set; }
        public decimal? VRMS_MAX { get; set; }
        public decimal? VRMS_95 { get; set; }
        public decimal? VRMS_AVG { get; set; }
        public decimal? VRMS_05 { get; set; }
        public decimal? VRMS_MIN { get; set; }
        public decimal? VRMS_95_COMP { get; set; }
        public decimal? VRMS_05_COMP { get; set; }
        public decimal? VRMS_V_MAX_LIMIT { get; set; }
        public decimal? MissingDataAvailability { get; set; }
        #endregion
    }
}
