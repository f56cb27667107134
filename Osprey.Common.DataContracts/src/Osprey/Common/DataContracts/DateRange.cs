using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

[Serializable]
[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "InvertIf")]
[SuppressMessage("ReSharper", "CheckNamespace")]
[DataContract]
public class DateRange : IComparable, IComparable<DateRange>
{
    /// <summary>
    /// Local kinds are rejected. Unspecified values are relabelled as UTC with the same ticks, not
    /// shifted.
    /// </summary>
    public DateRange(DateTime startUtc, DateTime endUtc)
    {
      if (startUtc.Kind == DateTimeKind.Local ||
        endUtc.Kind == DateTimeKind.Local)
        throw new Exception("Datetime kind may not be local");

      StartUtc = startUtc.Kind != DateTimeKind.Utc
        ? new DateTime(startUtc.Ticks, DateTimeKind.Utc)
        : startUtc;

      EndUtc = endUtc.Kind != DateTimeKind.Utc
        ? new DateTime(endUtc.Ticks, DateTimeKind.Utc)
        : endUtc;

      // The local copies are converted from the arguments as passed, and are not updated if the
      // UTC properties are later set.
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
    /// Returns a new list of ranges that do not overlap. The input list is sorted in place by
    /// start. A null or empty input gives an empty list.
    /// </summary>
    public static List<DateRange> Merge(List<DateRange> dateRanges)
    {
      var result = new List<DateRange>();
      if (dateRanges == null || dateRanges.Count == 0)
        return result;

      dateRanges.Sort();

      // Sentinel that ends at tick zero, so any range starting later opens a new group.
      DateRange resultRange =
        new DateRange(new DateTime(0, DateTimeKind.Utc), new DateTime(0, DateTimeKind.Utc));

      foreach (DateRange range in dateRanges)
      {
        // A range starting exactly at the current end is joined to it: 1-3 and 3-5 give 1-5. The
        // range is cloned so that extending its end leaves the caller's object unchanged.
        if (range.StartUtc > resultRange.EndUtc)
        {
          resultRange = (DateRange)range.MemberwiseClone();
          result.Add(resultRange);
        }
        else
          if (range.EndUtc > resultRange.EndUtc)
          {
            resultRange.EndUtc = range.EndUtc;
            resultRange.EndLocal = range.EndLocal;
          }
      }

      return result;
    }

    /// <summary>
    /// Compare this instance to a specified object and returns an indication of their relative values.
    /// </summary>
    /// <returns>
    /// A signed number indicating the relative values of this instance and <paramref name="obj"/>.
    /// Return Value: Description: Less than zero; This instance is less than <paramref name="obj"/>.
    /// Zero; This instance is equal to <paramref name="obj"/>.
    /// Greater than zero;This instance is greater than <paramref name="obj"/>.
    /// </returns>
    /// <param name="obj">An object to compare, or null.</param>
    /// <exception cref="System.Exception"><paramref name="obj"/> is not a DateRange.</exception>
    public int CompareTo(object obj)
    {
      // Null counts as greater, so null entries sort last.
      if (obj == null) return (-1);
      if (obj is DateRange)
        return CompareTo((DateRange)obj);

      throw new Exception("Cannot compare DateRange to type " + obj.GetType().Name);
    }

    public int CompareTo(DateRange other)
    {
      // Orders by start only, so ranges with equal starts compare as equal.
      return StartUtc.CompareTo(other.StartUtc);
    }

    /// <summary>
    /// Both ends count as inside the range, so ranges that only touch at one instant overlap.
    /// </summary>
    public bool Overlaps(DateRange range)
    {
      if ((range.EndUtc >= StartUtc) && (range.EndUtc <= EndUtc))
        return true;

      if ((range.StartUtc < StartUtc) && (range.EndUtc > EndUtc))
        return true;

      if ((range.StartUtc >= StartUtc) && (range.StartUtc <= EndUtc))
        return true;

      return false;
    }

    public override string ToString()
    {
      return $@"{StartUtc:yyyy-MM-dd HH:mm:ss.fffffff} - {EndUtc:yyyy-MM-dd HH:mm:ss.fffffff}";
    }
}
