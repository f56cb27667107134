/*
 * Ten-minute ISource row with a nullable S_TOTAL reading, an optional series number, a timestamp
 * and a type label.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class TenMinuteRMSSTotalSource : ISource
    {
        #region Properties
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public string Type { get; set; }
        public decimal? S_TOTAL { get; set; }
        #endregion
    }
}
