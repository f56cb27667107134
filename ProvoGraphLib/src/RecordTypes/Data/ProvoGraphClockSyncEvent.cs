/*
 * A decoded clock synchronisation record: the time of the sync and the adjustment applied.
 * RecordDate returns Timestamp, so the latest-date tracking counts a sync at the moment it
 * happened.
 */
using System;
using System.Text;

namespace ProvoGraphLib.RecordTypes.Data
{
    public class ProvoGraphClockSyncEvent : IProvoGraphDataRecord
    {
        public DateTime Timestamp;
        public TimeSpan AdjustmentPeriod;

        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();

            // The FFFFFFF specifier drops trailing zero fractional digits, so a whole-second time
            // prints without a fraction.
            strb.AppendLine(string.Format("Timestamp        : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF")));
            strb.AppendLine(string.Format("AdjustmentPeriod : {0}", AdjustmentPeriod));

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
