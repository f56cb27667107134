/*
 * One listed event: start date, nullable duration and residual voltage, a text of affected
 * channels, its event class and monitor group name.
 */
using System;

namespace Osprey.Light.Reports.Sources
{
    public class EventListSource
    {
        #region Properties
        public DateTime StartDate { get; set; }
        public decimal? Duration { get; set; }
        public decimal? ResidualVoltage { get; set; }
        public string AffectedChannels { get; set; }
        public string EventClass { get; set; }
        public string MonitorGroupName { get; set; }
        #endregion
    }
}
