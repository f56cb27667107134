/*
 * One voltage magnitude compliance event row: date, integer duration, the exceeded threshold as
 * text and the worst decimal value; it does not implement ISource.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VmagComplianceEventSource
    {
        #region Properties
        public DateTime EventDate { get; set; }
        public int Duration { get; set; }
        public string UpperLowerThresholdExceeded { get; set; }
        public decimal WorstValue { get; set; }
        #endregion
    }
}
