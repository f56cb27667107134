using System;
using System.Text;

namespace ProvoGraphLib.RecordTypes.Data
{
    /// <summary>
    /// A decoded timed event holding its start and end, its duration and a set of voltage profile
    /// trends sampled at VoltageProfilePeriod. The constructor fixes how many profiles there are,
    /// and ToString prints every profile below the header fields. RecordDate is the end timestamp.
    /// </summary>
    public class ProvoGraphTimedEvent : IProvoGraphDataRecord
    {
        public DateTime StartTimestamp;
        public DateTime EndTimestamp;
        public TimeSpan Duration;
        public TimeSpan VoltageProfilePeriod;
        public ProvoGraphTrend[] VoltageProfiles;

        /// <summary>
        /// Every slot is pre-filled with an empty trend, so the codec can set fields without null
        /// checks; 0 gives an empty array, and a negative count throws OverflowException.
        /// </summary>
        public ProvoGraphTimedEvent(int noProfiles)
        {
            VoltageProfiles = new ProvoGraphTrend[noProfiles];
            for (int i = 0; i < VoltageProfiles.Length; i++)
            {
                VoltageProfiles[i] = new ProvoGraphTrend();
            }
        }

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("StartTimestamp          : {0}", StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("EndTimestamp            : {0}", EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("Duration                : {0}", Duration));
            strb.AppendLine(string.Format("VoltageProfilePeriod    : {0}", VoltageProfilePeriod));
            for (int i = 0; i < VoltageProfiles.Length; i++)
            {
                strb.AppendLine(string.Format("VoltageProfile[{0}]:", i));
                // Append rather than AppendLine, because the trend's ToString already ends each of
                // its lines.
                strb.Append(VoltageProfiles[i].ToString());
            }

            return strb.ToString();
        }

        public DateTime RecordDate
        {
            get
            {
                return EndTimestamp;
            }
        }
    }
}
