/*
 * Shared logic for a time-indexed series of records of one type. GetTrendRecord keeps a
 * timestamp-to-position dictionary, so each timestamp maps to one record and records stay in
 * first-seen order. The same call tracks the earliest and latest timestamps. TimestampMin and
 * TimestampMax return those tracked values and scan TrendRecords when nothing is tracked.
 * Subclasses decide where TrendRecords is stored.
 */
using PQDif.Logical;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PQDif.Data
{
    public abstract class PQDifTrendBase<T> where T : PQDifTrendRecordBase, new()
    {
        private TimeSpan _trendPeriod;
        private bool _minMaxEnabled;
        private DateTime? _timestampMin;
        private DateTime? _timestampMax;

        public abstract List<T> TrendRecords { get; set; }
        /// <summary>
        /// Maps each timestamp created through GetTrendRecord to its position in TrendRecords;
        /// nothing else writes it.
        /// </summary>
        private Dictionary<DateTime, int> TrendRecordIdx = new Dictionary<DateTime, int>();

        internal PQDifTrendBase() { }

        public PQDifTrendBase(TimeSpan trendPeriod)
        {
            _trendPeriod = trendPeriod;
        }

        public TimeSpan TrendPeriod
        {
            get
            {
                return _trendPeriod;
            }
            internal set
            {
                _trendPeriod = value;
            }
        }

        public bool MinMaxEnabled
        {
            get
            {
                return _minMaxEnabled;
            }
            set
            {
                _minMaxEnabled = value;
            }
        }

        /// <summary>
        /// Null when there are no records. Otherwise it returns the tracked minimum, or scans every
        /// record when nothing was tracked, for example when records came through the TrendRecords
        /// setter.
        /// </summary>
        public DateTime? TimestampMin
        {
            get
            {
                if (TrendRecords.Count == 0)
                    return null;

                if (_timestampMin != null)
                    return _timestampMin;

                return TrendRecords.Min((trend) => { return trend.Timestamp; });
            }
        }

        public DateTime? TimestampMax
        {
            get
            {
                if (TrendRecords.Count == 0)
                    return null;

                if (_timestampMax != null)
                    return _timestampMax;

                return TrendRecords.Max((trend) => { return trend.Timestamp; });
            }
        }

        /// <summary>
        /// Returns the existing record for a timestamp or appends a new one. Called with 10:00,
        /// 09:50 and 10:00 on an empty trend, it creates two records, sets min to 09:50 and max to
        /// 10:00, and the third call returns the first record.
        /// </summary>
        internal T GetTrendRecord(DateTime timestamp)
        {
            int trendRecordIdx;
            if (TrendRecordIdx.TryGetValue(timestamp, out trendRecordIdx))
                return TrendRecords[trendRecordIdx];

            if (TrendRecords.Count > 0)
            {
                // A comparison with a null tracked value is false, so a bound moves only after it
                // has been set.
                if (timestamp < _timestampMin)
                    _timestampMin = timestamp;
                if (timestamp > _timestampMax)
                    _timestampMax = timestamp;
            }
            else
            {
                _timestampMin = timestamp;
                _timestampMax = timestamp;
            }

            // the trend record has not been defined so add it to the list
            trendRecordIdx = TrendRecords.Count;
            TrendRecordIdx.Add(timestamp, trendRecordIdx);

            T trendRecord = new T();
            trendRecord.Timestamp = timestamp;
            // Inserting at Count appends, which matches the index just stored in the dictionary.
            TrendRecords.Insert(trendRecordIdx, trendRecord);
            return trendRecord;
        }

        public virtual string ToStringVerbose(int level = 0)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "TrendPeriod   : {0}", TrendPeriod));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "MinMaxEnabled : {0}", MinMaxEnabled));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "TimestampMin  : {0}", TimestampMin != null ? TimestampMin.Value.ToString("yyyy-MM-dd HH:mm:ss.ffffff") : ""));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "TimestampMax  : {0}", TimestampMax != null ? TimestampMax.Value.ToString("yyyy-MM-dd HH:mm:ss.ffffff") : ""));
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "TrendRecords");

            // The first record formats the whole list, so nothing follows the header for an empty
            // trend.
            if (TrendRecords.Count > 0)
                sb.Append(this.TrendRecords[0].ToStringCSV(TrendRecords));

            return sb.ToString();
        }
    }

}
