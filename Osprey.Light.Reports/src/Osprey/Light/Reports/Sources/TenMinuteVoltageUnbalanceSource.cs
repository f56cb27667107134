/*
 * Ten-minute ISource row holding one nullable voltage unbalance value per timestamp, with an
 * optional series number and type label.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class TenMinuteVoltageUnbalanceSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal? V_UNBALANCE { get; set; }
        #endregion
    }
}
