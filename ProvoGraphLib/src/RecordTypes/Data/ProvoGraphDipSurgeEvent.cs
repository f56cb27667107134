using System;
using System.Text;
using ElreLin.Util;

namespace ProvoGraphLib.RecordTypes.Data
{
    /// <summary>
    /// A decoded voltage dip or surge on a single channel. It carries the start and end times, the
    /// duration, a pre-event sample with its time, and the minimum and maximum RMS voltages.
    /// IsDipEvent and IsSurgeEvent are separate flags that the codec fills in, and nothing in this
    /// class keeps them consistent with each other. RecordDate reports EndTimestamp, so the
    /// decoder's latest-date tracking moves with the time the event ended, not the time it started.
    /// ToString writes one labelled field per line for logging.
    /// </summary>
    public class ProvoGraphDipSurgeEvent : IProvoGraphDataRecord
    {
        public DateTime StartTimestamp;
        public DateTime EndTimestamp;
        public Channel Channel;
        public TimeSpan Duration;
        public DateTime PreTimestamp;
        public double VRmsPre;
        public double VRmsPrePctDeclared;
        public double VRmsMin;
        public double VRmsMax;
        /// <summary>
        /// Set independently of IsSurgeEvent, so readers should test each flag on its own.
        /// </summary>
        public bool IsDipEvent;
        public bool IsSurgeEvent;

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            // Timestamps use the same trimmed-fraction format as the other record types, so logs
            // from different records line up.
            strb.AppendLine(string.Format("StartTimestamp          : {0}", StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("EndTimestamp            : {0}", EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            // Channel is a value type, so ToString prints the member name or, for an undefined
            // value, its number.
            strb.AppendLine(string.Format("Channel                 : {0}", Channel.ToString()));
            strb.AppendLine(string.Format("Duration                : {0}", Duration));
            strb.AppendLine(string.Format("PreTimestamp            : {0}", PreTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("VRmsPre                 : {0}", VRmsPre));
            strb.AppendLine(string.Format("VRmsPrePctDeclared      : {0}", VRmsPrePctDeclared));
            strb.AppendLine(string.Format("VRmsMin                 : {0}", VRmsMin));
            strb.AppendLine(string.Format("VRmsMax                 : {0}", VRmsMax));
            strb.AppendLine(string.Format("IsDipEvent              : {0}", IsDipEvent));
            strb.AppendLine(string.Format("IsSurgeEvent            : {0}", IsSurgeEvent));

            return strb.ToString();
        }

        public DateTime RecordDate
        {
            get
            {
                // The dip/surge event doesn't complete until it either comes back into normal range
                // or the mains goes down. In this case, the latest record date is the end timestamp
                return EndTimestamp;
            }
        }
    }
}
