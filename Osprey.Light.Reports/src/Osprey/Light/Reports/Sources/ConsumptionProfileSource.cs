/*
 * ISource row with averaged apparent and active totals per timestamp; unlike the ten-minute rows,
 * both averages are non-nullable and read zero when unset.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class ConsumptionProfileSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal S_TOTAL_AVG { get; set; }
        public decimal P_TOTAL_AVG { get; set; }
        #endregion
    }
}
