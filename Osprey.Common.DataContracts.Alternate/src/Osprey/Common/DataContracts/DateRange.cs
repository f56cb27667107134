using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Data contract designed to contain a time span (DateRange)
    /// </summary>
    [DataContract, Serializable]
    public class DateRange : IComparable, IComparable<DateRange>
    {
        /// <summary>
        /// Constructor for date range of data
        /// </summary>
        public DateRange(DateTime startUtc, DateTime endUtc)
        {
            // Ensure that incoming parameters are UTC datetimes
            if (startUtc.Kind == DateTimeKind.Local || endUtc.Kind == DateTimeKind.Local)
                throw new Exception("Datetime kind may not be local");
            
            // Unspecified kind is relabelled as UTC without shifting the ticks. Local kind was
            // rejected above.
            StartUtc = startUtc.Kind != DateTimeKind.Utc ? new DateTime(startUtc.Ticks, DateTimeKind.Utc) : startUtc;
            EndUtc = endUtc.Kind != DateTimeKind.Utc ? new DateTime(endUtc.Ticks, DateTimeKind.Utc) : endUtc;

            // Calculate the local time of the incoming parameters
            StartLocal = TimeZoneHelper.ToLocalTimeZone(startUtc);
            // The local values are computed once here and are not recomputed if StartUtc or EndUtc
            // is set later.
            EndLocal = TimeZoneHelper.ToLocalTimeZone(endUtc);
        }

        /// <summary>
        /// Get/Set the start date of the data range.
        /// </summary>
        [DataMember]
        public DateTime StartUtc { get; set; }

        /// <summary>
        /// Get/Set the start date (local time) of the data range.
        /// </summary>
        [DataMember]
        public DateTime StartLocal { get; set; }

        /// <summary>
        /// Get/Set the end date of the data range.
        /// </summary>
        [DataMember]
        public DateTime EndUtc { get; set; }

        /// <summary>
        /// Get/Set the end date (local time) of the data range.
        /// </summary>
        [DataMember]
        public DateTime EndLocal { get; set; }

        /// <summary>
        /// Takes a list of DateRange objects and merges them to eliminate any overlaps
        /// </summary>
        /// <param name="dateRanges">List of DateRange objects to operate on</param>
        /// <returns>List of merged date ranges</returns>
        public static List<DateRange> Merge(List<DateRange> dateRanges)
        {
            var results = new List<DateRange>();
            if (dateRanges == null || dateRanges.Count == 0) return results;

            // Sorts the caller's list in place, by start time.
            dateRanges.Sort();

            // Start from an empty range at the earliest possible time
            var earliestDateRange = new DateRange(new DateTime(0, DateTimeKind.Utc), new DateTime(0, DateTimeKind.Utc));

            foreach (var dateRange in dateRanges)
            {
                // Only a strictly later start opens a new range, so ranges that touch (one ends
                // where the next starts) are joined. For example, 1–3, 2–5 and 5–6 merge into 1–6.
                // Output is in start order with no overlaps.
                if (dateRange.StartUtc > earliestDateRange.EndUtc)
                {
                    // A clone is added, so widening EndUtc and EndLocal never alters the input
                    // objects.
                    earliestDateRange = (DateRange)dateRange.MemberwiseClone();
                    results.Add(earliestDateRange);
                }
                else if (dateRange.EndUtc > earliestDateRange.EndUtc)
                {
                    earliestDateRange.EndUtc = dateRange.EndUtc;
                    earliestDateRange.EndLocal = dateRange.EndLocal;
                }
            }

            return results;
        }

        public int CompareTo(object obj)
        {
            // Null sorts before any range. Other types throw.
            if (obj == null) return -1;

            if (obj is DateRange)
            {
                return CompareTo((DateRange)obj);
            }

            throw new Exception("Cannot compare DateRange to type " + obj.GetType().Name);
        }

        public int CompareTo(DateRange other)
        {
            // Orders by start only. Ranges with equal starts compare equal, whatever their ends.
            return StartUtc.CompareTo(other.StartUtc);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", StartUtc.ToString("yyyy-MM-dd HH:mm:ss.fffffff"), EndUtc.ToString("yyyy-MM-dd HH:mm:ss.fffffff"));
        }
    }
}
