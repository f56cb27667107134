/*
 * ISource profile row with averaged voltage THD for channels 1 to 3; the averages are non-nullable
 * and read zero when unset.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VoltageTHDProfileSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal V_THD_1_AVG { get; set; }
        public decimal V_THD_2_AVG { get; set; }
        public decimal V_THD_3_AVG { get; set; }
        #endregion
    }
}
