/*
 * Extends the ten-minute RMS voltage row with one nullable residual voltage value.
 */
namespace Osprey.Light.Reports.Sources
{
    public class EventChronologySource : TenMinuteRMSVoltageSource
    {
        #region Properties
        public decimal? ResidualVoltage { get; set; }
        #endregion
    }
}
