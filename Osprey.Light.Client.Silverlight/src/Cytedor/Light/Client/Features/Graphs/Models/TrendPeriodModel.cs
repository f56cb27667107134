/*
 * Pairs a service trend period with a fixed English display label chosen once in the constructor.
 * Both values are plain settable properties that raise no change notification, so setting
 * TrendPeriod later does not update TrendDisplay.
 */
namespace Osprey.Light.Client.Features.Graphs.Models
{
    using Common.Services.Silverlight.OspreyLightServiceReference;

    public class TrendPeriodModel
    {
        private string _trendDisplay;
        private TrendPeriod _trendPeriod;

        /// <summary>
        /// Picks the display label for a trend period; a value not listed leaves TrendDisplay null.
        /// </summary>
        public TrendPeriodModel(TrendPeriod trendPeriod)
        {
            switch (trendPeriod)
            {
                case TrendPeriod.TenMinutes:
                    TrendDisplay = "10 Minute";
                    break;
                case TrendPeriod.ThreeSeconds:
                    TrendDisplay = "3 Second";
                    break;
                case TrendPeriod.TenSeconds:
                    TrendDisplay = "10 Second";
                    break;
                // Variable gets a plain label with no duration, unlike the three fixed periods
                // above.
                case TrendPeriod.Variable:
                    TrendDisplay = "Variable";
                    break;
            }
            // The period is stored after the switch in every case, so an unlisted period keeps its
            // value even though its label stays unset.
            TrendPeriod = trendPeriod;
        }

        public string TrendDisplay
        {
            get { return _trendDisplay; }
            set { _trendDisplay = value; }
        }

        public TrendPeriod TrendPeriod
        {
            get { return _trendPeriod; }
            set { _trendPeriod = value; }
        }
    }
}
