/*
 * ISource row holding one nullable current unbalance reading per timestamp, with an optional
 * series number and a type label.
 */
using System;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Sources
{
    public class CurrentUnbalanceSource : ISource
    {
        #region Properties
        public string Type { get; set; }
        public int? Series { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal? I_UNBALANCE { get; set; }
        #endregion
    }
}
