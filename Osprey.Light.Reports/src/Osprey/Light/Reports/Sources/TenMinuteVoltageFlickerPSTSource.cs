/*
 * Ten-minute ISource row with a nullable PST flicker value for each of channels 1, 2 and 3,
 * sharing type, series and timestamp with the other rows.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class TenMinuteVoltageFlickerPSTSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal? FLICKER_PST_1 { get; set; }
        public decimal? FLICKER_PST_2 { get; set; }
        public decimal? FLICKER_PST_3 { get; set; }
    #endregion
    }
}
