using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    /// <summary>
    /// Pairs a TrendPeriod with the label shown for it in the user interface; the label is chosen
    /// once, in the constructor.
    /// </summary>
    public class TrendPeriodModel
    {
        private string _trendDisplay;
        private TrendPeriod _trendPeriod;

        public TrendPeriodModel(TrendPeriod trendPeriod)
        {
            // Only the four listed periods get a label. Any other value leaves TrendDisplay null,
            // while TrendPeriod is still stored.
            switch (trendPeriod)
            {
                case TrendPeriod.Ten_Minute:
                    TrendDisplay =  "10 Minute" ;
                    break;
                case TrendPeriod.Three_Second:
                    TrendDisplay =  "3 Second" ;
                    break;
                case TrendPeriod.Ten_Second:
                    TrendDisplay =  "10 Second" ;
                    break;
                case TrendPeriod.Variable:
                    TrendDisplay =  "Variable" ;
                    break;
            }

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
