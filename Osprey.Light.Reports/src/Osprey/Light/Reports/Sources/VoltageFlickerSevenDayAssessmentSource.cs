/*
 * Seven-day flicker assessment row keyed by type and local assessment date, with nullable MAX, 95,
 * AVG and 95_COMP PLT figures plus a missing-data availability figure; it is not an ISource.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VoltageFlickerSevenDayAssessmentSource 
    {
        #region Properties
        public string Type { get; set; }
        public DateTime AssessmentDateLocal { get; set; }
        public decimal? VFlickerPLT_MAX { get; set; }
        public decimal? VFlickerPLT_95 { get; set; }
        public decimal? VFlickerPLT_AVG { get; set; }
        public decimal? VFlickerPLT_95_COMP { get; set; }
        public decimal? MissingDataAvailability { get; set; }
        #endregion
    }
}
