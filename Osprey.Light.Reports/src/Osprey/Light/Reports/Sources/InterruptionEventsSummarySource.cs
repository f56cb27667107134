/*
 * Summary row per category: an integer event count and a total duration held as a string, not a
 * number.
 */
namespace Osprey.Light.Reports.Sources
{
    public class InterruptionEventsSummarySource
    {
        #region Properties
        public string Category { get; set; }
        public int NumberOfEvents { get; set; }
        public string TotalDuration { get; set; }
        #endregion
    }
}
