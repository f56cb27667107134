/*
 * Converts a DateTime to and from a UTC microsecond count, which is ticks divided by ten.
 */
namespace Osprey.Common.DataContracts.DataTables
{
    public class DuoData
    {
        public static long ConvertTimestamp(System.DateTime dateTime)
        {
            // Integer division drops sub-microsecond ticks, so 15 ticks come back as 10.
            return dateTime.ToUniversalTime().Ticks / 10;
        }

        public static System.DateTime ConvertTimestamp(long timestamp)
        {
            return new System.DateTime(timestamp * 10, System.DateTimeKind.Utc);
        }
    }
}
