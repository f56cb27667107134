using System;
using System.Text;

namespace ProvoGraphLib.RecordTypes.Data
{
    /// <summary>
    /// A decoded mains-failure event: when the failure was detected, when mains came back, and a
    /// PrematureShutdown flag. RecordDate returns the restoration time, so an event counts as
    /// recent by when it ended.
    /// </summary>
    public class ProvoGraphMainsFailEvent : IProvoGraphDataRecord
    {
        public DateTime StartTimestamp;    // timestamp when mains fail detected
        public DateTime EndTimestamp;          // timestamp when mains restored
        public bool PrematureShutdown;

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            strb.AppendLine(string.Format("StartTimestamp    : {0}", StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("EndTimestamp      : {0}", EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("PrematureShutdown : {0}", PrematureShutdown));

            return strb.ToString();
        }

        public DateTime RecordDate
        {
            get
            {
                // The end time is used rather than the start, like the dip/surge record.
                return EndTimestamp;
            }
        }
    }
}
