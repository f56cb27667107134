/*
 * Ten-minute ISource row with a nullable PLT flicker value for each of channels 1, 2 and 3,
 * sharing type, series and timestamp with the other ISource rows.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class TenMinuteVoltageFlickerPLTSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal? FLICKER_PLT_1 { get; set; }
        public decimal? FLICKER_PLT_2 { get; set; }
        public decimal? FLICKER_PLT_3 { get; set; }
        #endregion
    }
}
