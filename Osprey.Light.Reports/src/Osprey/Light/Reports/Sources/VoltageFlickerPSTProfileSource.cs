/*
 * ISource profile row with averaged PST flicker for channels 1 to 3; the averages are
 * non-nullable, so an unset average reads as zero rather than null.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VoltageFlickerPSTProfileSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal FLICKER_PST_1_AVG { get; set; }
        public decimal FLICKER_PST_2_AVG { get; set; }
        public decimal FLICKER_PST_3_AVG { get; set; }
        #endregion
    }
}
