/*
 * Harmonic assessment row that pairs an assessed value with its criteria value and derives the
 * margin left between them.
 */
namespace Osprey.Light.Reports.Sources
{
    public class HarmonicsAssessmentSource
    {
        #region Properties
        public double HarmonicNumber { get; set; }
        public decimal AssessedValue { get; set; }
        public decimal CriteriaValue { get; set; }
        /// <summary>
        /// Headroom left below the criterion, never negative: criterion 5.0 with assessed 3.2 gives
        /// 1.8, while assessed equal to or above the criterion gives 0.
        /// </summary>
        public decimal CompatibilityCriteria 
        {
            get 
                {
                if(CriteriaValue > AssessedValue)
                    {
                        return CriteriaValue - AssessedValue;
                    }
                else
                    {
                    return 0m;
                    }
                }
        }
        #endregion
    }
}
