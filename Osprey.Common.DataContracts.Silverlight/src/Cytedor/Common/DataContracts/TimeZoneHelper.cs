using System;

namespace Osprey.Common.DataContracts 
{
  /// <summary>
  /// Extension helpers that convert between local time and UTC using the cached local time zone.
  /// </summary>
  public static class TimeZoneHelper
  {
      /// <summary>
      /// Stays null if reading TimeZoneInfo.Local failed; the conversions then fall back to the
      /// DateTime methods.
      /// </summary>
      static TimeZoneInfo LocalTimeZone;

      static TimeZoneHelper()
      {
          try
          {
              LocalTimeZone = TimeZoneInfo.Local;
          }
          //note: WP7 apparently encounters a ludicrous bug when the timezone is changed. Calling TimeZoneInfo.Local the first time after the 
          // time zone is changed throws an exception. Who knew.
          catch
          {
              ;
          }
      }


     /// <summary>
     /// Convert to the correct .net 4.0 DateTimeKind 
     /// </summary>
     /// <param name="dateTime"></param>
     /// <returns></returns>
     public static DateTime ToLocalTimeZone(this DateTime dateTime)
     {
         // Values already marked Local pass through unchanged; Utc and Unspecified values are both
         // treated as UTC.
         if (dateTime.Kind != DateTimeKind.Local)
         {
              if (LocalTimeZone == null)
                 return dateTime.ToLocalTime();
              else
                  return new DateTime(dateTime.Add(LocalTimeZone.GetUtcOffset(dateTime)).Ticks, DateTimeKind.Local);
         }
         return dateTime;
     }

      /// <summary>
      /// Convert to the correct .net 4.0 DateTimeKind 
      /// </summary>
      /// <param name="dateTime"></param>
      /// <returns></returns>
      public static DateTime ToUniversalTimeZone(this DateTime dateTime)
      {
          if (dateTime.Kind != DateTimeKind.Utc)
          {
              // The offset is looked up for the input's own time, so around a DST change it can
              // differ from the offset in force at the true UTC instant.
              if (LocalTimeZone != null)
                  return new DateTime(dateTime.Add(-LocalTimeZone.GetUtcOffset(dateTime)).Ticks, DateTimeKind.Utc);
              else
                  return dateTime.ToUniversalTime();
          }
          return dateTime;
      }


      public static DateTime NowLocal
      {
          get
          {
              // The result is marked DateTimeKind.Local.
              return DateTime.UtcNow.ToLocalTimeZone();
          }
      }
   }
}
