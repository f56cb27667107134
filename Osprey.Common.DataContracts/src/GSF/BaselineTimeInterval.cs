/*
 * Units for a baseline interval, numbered zero (second) through five (year).
 */
namespace GSF
{
    public enum BaselineTimeInterval
    {
        Second = 0,
        Minute = 1,
        Hour = 2,
        Day = 3,
        Month = 4,
        Year = 5
    }
}
