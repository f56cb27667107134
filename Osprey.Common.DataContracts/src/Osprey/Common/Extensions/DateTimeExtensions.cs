/*
 * NodaTime-based helpers that find local midnight in a given time zone and return it as a UTC
 * DateTime, plus an inclusive range check. Both midnight helpers treat an Unspecified kind as UTC.
 * They resolve midnight with AtLeniently, so a midnight that a daylight-saving change skips or
 * repeats still maps to a single instant.
 */
using NodaTime;
using System;
using System.Linq;

namespace Osprey.Common.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime AtMidnightUtc(this DateTime dtUtc, NodaTime.DateTimeZone localTimeZone)
        {
            if (dtUtc.Kind == DateTimeKind.Unspecified)
            {
                dtUtc = new DateTime(dtUtc.Ticks, DateTimeKind.Utc);
            }

            var date = Instant.FromDateTimeUtc(dtUtc)
                            .InZone(localTimeZone)
                            .Date;

            var midNight = date.AtMidnight();

            return localTimeZone.AtLeniently(midNight).ToDateTimeUtc();
        }

        public static DateTime AtMidnightNextDayUtc(this DateTime dtUtc, NodaTime.DateTimeZone localTimeZone)
        {
            if (dtUtc.Kind == DateTimeKind.Unspecified)
            {
                dtUtc = new DateTime(dtUtc.Ticks, DateTimeKind.Utc);
            }

            var z1 = Instant.FromDateTimeUtc(dtUtc).InZone(localTimeZone);

            var currentDay = z1.Day;
            // Only the date of the point it lands on is kept, so overshooting into the new day is
            // harmless. For example, starting from 10:00 the first step lands on 01:00 the next
            // day, and that day's midnight is returned.
            do
            {
                z1 = z1.PlusHours(15); // 15 < 25, so this should be enough to jump to the next day
            } while (z1.Day == currentDay);

            var midNight = new LocalDateTime(z1.Year, z1.Month, z1.Day, 0, 0);
            return localTimeZone.AtLeniently(midNight).ToDateTimeUtc();
        }

        /// <summary>
        /// Inclusive at both ends; when from is greater than to, the result is false for any value.
        /// </summary>
        public static bool Between<T>(this T val, T from, T to) where T : IComparable
        {
            return (val.CompareTo(from) >= 0) && (val.CompareTo(to) <= 0);
        }
    }
}
