/*
 * Three double figures, split into valid, missing and flagged, for one data availability
 * breakdown.
 */
namespace Osprey.Light.Reports.Sources
{
    public class DataAvailabilitySource
    {
        #region Properties
        public double Valid { get; set; }
        public double Missing { get; set; }
        public double Flagged { get; set; }
        #endregion
    }
}
