using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Time span ordered by StartUtc only, so sorting ignores EndUtc.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DateRange : IComparable, IComparable<DateRange>
    {
        /// <summary>
        /// Represents a Range of StartUtc and EndUtc timestamps.
        /// Local timestamps are also computed and set.
        /// The datetimes provided must be UTC or unspecified kind.
        /// </summary>        
        public DateRange(DateTime startUtc, DateTime endUtc)
        {
            // Local kinds are rejected because the ticks would be reinterpreted as UTC;
            // Unspecified ticks are taken to be UTC.
            if (startUtc.Kind == DateTimeKind.Local || endUtc.Kind == DateTimeKind.Local)
            {
                throw new Exception("Datetime kind may not be local");
            }
            StartUtc = startUtc.Kind != DateTimeKind.Utc ? new DateTime(startUtc.Ticks, DateTimeKind.Utc) : startUtc;
            EndUtc = endUtc.Kind != DateTimeKind.Utc ? new DateTime(endUtc.Ticks, DateTimeKind.Utc) : endUtc;
            // Converted from the original arguments, not the relabelled UTC values.
            StartLocal = TimeZoneHelper.ToLocalTimeZone(startUtc);
            EndLocal = TimeZoneHelper.ToLocalTimeZone(endUtc);
        }

        [DataMember]
        public DateTime StartUtc { get; set; }

        [DataMember]
        public DateTime StartLocal { get; set; }

        [DataMember]
        public DateTime EndUtc { get; set; }

        [DataMember]
        public DateTime EndLocal { get; set; }

        /// <summary>
        /// Merges overlaping Date Ranges.
        /// </summary>
        /// <param name="dateRanges"></param>
        /// <returns></returns>
        public static List<DateRange> Merge(List<DateRange> dateRanges)
        {
            var mergedRanges = new List<DateRange>();

            // A null or empty input gives an empty list, never null.
            if (dateRanges == null || dateRanges.Count == 0) return mergedRanges;

            // Sorts the caller's list in place; the loop depends on ascending starts.
            dateRanges.Sort();

            // Starts at tick 0, so the first range always opens a new group unless it also starts
            // at tick 0. Ranges that merely touch (start equal to the current end) are merged.
            DateRange overlappingRange = new DateRange(new DateTime(0, DateTimeKind.Utc), new DateTime(0, DateTimeKind.Utc));
            foreach (var range in dateRanges)
            {
                //If there is one in the middle of two ranges
                if (range.StartUtc > overlappingRange.EndUtc)
                {
                    // The clone keeps the input ranges unchanged when the end is extended; local
                    // end times are updated along with UTC end times when merging.
                    overlappingRange = (DateRange)range.MemberwiseClone();
                    mergedRanges.Add(overlappingRange);
                }
                else if (range.EndUtc > overlappingRange.EndUtc)
                {
                    overlappingRange.EndUtc = range.EndUtc;
                    overlappingRange.EndLocal = range.EndLocal;
                }
            }

            return mergedRanges;
        }

        public int CompareTo(object obj)
        {
            // A null sorts before any DateRange.
            if (obj == null) return -1;

            if (obj is DateRange) return CompareTo((DateRange)obj);

            throw new Exception("Cannot compare DateRange to type " + obj.GetType().Name);
        }

        public int CompareTo(DateRange other)
        {
            // Throws if other is null.
            return this.StartUtc.CompareTo(other.StartUtc);
        }

        public override string ToString()
        {
            // Seven fractional digits show full tick precision.
            return string.Format("{0} - {1}", this.StartUtc.ToString("yyyy-MM-dd HH:mm:ss.fffffff"),
                this.EndUtc.ToString("yyyy-MM-dd HH:mm:ss.fffffff"));
        }
    }
}
