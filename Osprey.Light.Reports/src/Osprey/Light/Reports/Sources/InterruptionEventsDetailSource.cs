/*
 * One interruption event row: start date, nullable duration and a category string.
 */
using System;

namespace Osprey.Light.Reports.Sources
{
    public class InterruptionEventsDetailSource
    {
        #region Properties
        public DateTime StartDate { get; set; }
        public decimal? Duration { get; set; }
        public string Category { get; set; }
        #endregion
    }
}
