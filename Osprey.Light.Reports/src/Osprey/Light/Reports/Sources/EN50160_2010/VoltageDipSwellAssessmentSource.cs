/*
 * Table row for one residual voltage range, given as text, with an integer value in each of five
 * duration columns.
 */
namespace Osprey.Light.Reports.Sources.EN50160_2010
{
    public class VoltageDipSwellAssessmentSource
    {
        #region Properties
        public string ResidualVoltageRange { get; set; }
        public int DurationOne { get; set; }
        public int DurationTwo { get; set; }
        public int DurationThree { get; set; }
        public int DurationFour { get; set; }
        public int DurationFive { get; set; }
        #endregion
    }
}
