/*
 * Row shape for total active and apparent readings, tagged with a type, an optional series number
 * and a timestamp through its ISource members.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class ApparentAndActiveEnergySource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal? P_TOTAL { get; set; }
        public decimal? S_TOTAL { get; set; }
        #endregion
    }
}
