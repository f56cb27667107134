using System;
using System.Text;

namespace ProvoGraphLib.RecordTypes.Data
{
    /// <summary>
    /// One decoded trend sample. It holds a timestamp, the period it covers, an unbalance value,
    /// and four per-channel voltage arrays. RecordDate is the sample's Timestamp.
    /// </summary>
    public class ProvoGraphTrend : IProvoGraphDataRecord
    {
        public DateTime Timestamp;
        public TimeSpan TrendPeriod;
        public double VUnbalance;
        /// <summary>
        /// Each array has three slots, one per channel, matching ProvoGraphCalibration.NoChannels;
        /// ToString reads indexes 0 to 2, so a shorter array put into any of these fields makes it
        /// throw IndexOutOfRangeException.
        /// </summary>
        public double[] VRms = new double[3];
        public double[] VRmsPctDeclared = new double[3];
        public double[] VRmsUnder = new double[3];
        public double[] VRmsOver = new double[3];

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("Timestamp       : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("TrendPeriod     : {0}", TrendPeriod));
            strb.AppendLine(string.Format("VUnbalance      : {0}", VUnbalance));
            strb.AppendLine(string.Format("VRms            : [{0}, {1}, {2}]", VRms[0], VRms[1], VRms[2]));
            strb.AppendLine(string.Format("VRmsPctDeclared : [{0}, {1}, {2}]", VRmsPctDeclared[0], VRmsPctDeclared[1], VRmsPctDeclared[2]));
            strb.AppendLine(string.Format("VRmsUnder       : [{0}, {1}, {2}]", VRmsUnder[0], VRmsUnder[1], VRmsUnder[2]));
            strb.AppendLine(string.Format("VRmsOver        : [{0}, {1}, {2}]", VRmsOver[0], VRmsOver[1], VRmsOver[2]));

            return strb.ToString();
        }

        public DateTime RecordDate
        {
            get
            {
                return Timestamp;
            }
        }
    }
}
