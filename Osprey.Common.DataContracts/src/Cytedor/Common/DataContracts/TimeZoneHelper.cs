using System;

namespace Osprey.Common.DataContracts
{
    public static class TimeZoneHelper
    {
        static TimeZoneInfo LocalTimeZone;

        /// <summary>
        /// If the system zone cannot be read, LocalTimeZone stays null and the conversions fall
        /// back to the DateTime built-ins.
        /// </summary>
        static TimeZoneHelper()
        {
            try
            {
                LocalTimeZone = TimeZoneInfo.Local;
            }
            catch
            {
            }
        }

        public static DateTime ToLocalTimeZone(this DateTime dateTime)
        {
            if (dateTime.Kind != DateTimeKind.Local)
            {
                if (LocalTimeZone == null)
                    return dateTime.ToLocalTime();
                // Local, Utc and Unspecified values are all shifted by the configured zone's
                // offset, and the result is marked Local.
                return new DateTime(dateTime.Add(LocalTimeZone.GetUtcOffset(dateTime)).Ticks, DateTimeKind.Local);
            }
            return dateTime;
        }

        /// <summary>
        /// The cast to uint makes dates before the epoch or past 2106 wrap around.
        /// </summary>
        public static uint ToUnixSeconds(this DateTime dateTime)
        {
            return (uint)(dateTime - Constants.UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// Returns an UTC DateTime for the given DateTime. If the DateTime is unspecified,local time is assumed.
        /// </summary>
        public static DateTime ToUniversalTimeZone(this DateTime dateTime)
        {
            if (dateTime.Kind != DateTimeKind.Utc)
            {
                if (LocalTimeZone != null)
                    return new DateTime(dateTime.Add(-LocalTimeZone.GetUtcOffset(dateTime)).Ticks, DateTimeKind.Utc);
                return dateTime.ToUniversalTime();
            }
            return dateTime;
        }

        public static DateTime NowLocal => DateTime.UtcNow.ToLocalTimeZone();

        /// <summary>
        /// Sets the local time zone info to the specified zone id.
        /// </summary>
        /// <param name="timeZoneId">Time zone id string in standard name format.</param>
        public static void SetTimeZone(string timeZoneId)
        {
            // An unknown id is logged and ignored, and the previous zone stays in effect.
            try
            {
                LocalTimeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred while setting timezone to {0}: {1}", timeZoneId, e);
            }
        }

        /// <summary>
        /// Returns true if local time zone has been set, otherwise returns false.
        /// </summary>
        public static bool IsTimeZoneSet => LocalTimeZone != null;
    }
}
