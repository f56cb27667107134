/*
 * Ten-minute ISource row with a nullable current THD value for each of channels 1, 2 and 3, plus
 * type, series and timestamp.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class TenMinuteTHDCurrentSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal? I_THD_1 { get; set; }
        public decimal? I_THD_2 { get; set; }
        public decimal? I_THD_3 { get; set; }
        #endregion
    }
}
