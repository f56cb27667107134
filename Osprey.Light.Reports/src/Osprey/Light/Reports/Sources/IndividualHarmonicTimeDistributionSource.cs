/*
 * Averaged per-channel harmonic figures for one harmonic number, bucketed by hour of day and day
 * of week; DayOfWeek is a plain int, not the System enum.
 */
using System;

namespace Osprey.Light.Reports.Sources
{
    public class IndividualHarmonicTimeDistributionSource
    {
        #region Properties
        public int HarmonicNumber { get; set; }
        public int HourOfDay { get; set; }
        public int DayOfWeek { get; set; }
        public decimal V_HARM_PCT_FUND_1_AVG { get; set; }
        public decimal V_HARM_PCT_FUND_2_AVG { get; set; }
        public decimal V_HARM_PCT_FUND_3_AVG { get; set; }
        #endregion
    }
}
