using System;

namespace Osprey.Common.DataContracts.Extensions
{
    /// <summary>
    /// Meter timestamps (microseconds since 0001-01-01 UTC) to and from DateTime, as extension
    /// methods over DuoData.ConvertTimestamp.
    /// </summary>
    public static class TimestampExtensions
    {
        public static DateTime ConvertTimestamp(this long timestamp)
        {
            return DuoData.ConvertTimestamp(timestamp);
        }

        public static long ConvertTimestamp(this DateTime dateTime)
        {
            return DuoData.ConvertTimestamp(dateTime);
        }
    }
}
