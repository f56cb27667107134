/*
 * ISource profile row with averaged PLT flicker for channels 1 to 3; the averages are
 * non-nullable, so an unset average reads as zero rather than null.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VoltageFlickerPLTProfileSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal FLICKER_PLT_1_AVG { get; set; }
        public decimal FLICKER_PLT_2_AVG { get; set; }
        public decimal FLICKER_PLT_3_AVG { get; set; }
        #endregion
    }
}
