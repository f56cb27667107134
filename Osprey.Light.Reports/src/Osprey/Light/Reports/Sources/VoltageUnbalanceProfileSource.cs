/*
 * ISource profile row holding one averaged voltage unbalance value per timestamp; the average is
 * non-nullable, so unset reads as zero.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class VoltageUnbalanceProfileSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal V_UNBALANCE_AVG { get; set; }
        #endregion
    }
}
