/*
 * Ten-minute ISource row with a nullable RMS voltage percentage for each of channels 1, 2 and 3;
 * EventChronologySource derives from it, so member changes reach that class too.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class TenMinuteRMSVoltageSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal? V_RMS_PCT_1 { get; set; }
        public decimal? V_RMS_PCT_2 { get; set; }
        public decimal? V_RMS_PCT_3 { get; set; }
        #endregion
    }
}
