/*
 * Converts between a DateTime and a 64-bit count of microseconds in UTC: the tick count (100 ns
 * units) is divided by ten and multiplied back, so any sub-microsecond part is dropped.
 */
using System;

#pragma warning disable 1591

namespace Osprey.Common.DataContracts.DataTables
{
    public class DuoData
    {       
        public static long ConvertTimestamp(DateTime dateTime)
        {
            return dateTime.ToUniversalTime().Ticks / 10;
        }
        
        public static DateTime ConvertTimestamp(Int64 timestamp)
        {
           return new DateTime(timestamp * 10, DateTimeKind.Utc);
        }        
    }
}

#pragma warning restore 1591
