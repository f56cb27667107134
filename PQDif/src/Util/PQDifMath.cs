namespace PQDif.Util;

/// <summary>
/// Constants and time conversions shared by the codecs. PQDIF stores durations and time offsets as
/// REAL8 seconds; the conversions go through whole ticks so a value written and read back is equal.
/// </summary>
public static class PQDifMath
{
    public static readonly double Sqrt2 = Math.Sqrt(2.0);
    public static readonly double Sqrt3 = Math.Sqrt(3.0);

    /// <summary>Seconds to a TimeSpan, rounded to the nearest tick.</summary>
    public static TimeSpan GetDuration(double seconds)
    {
        return TimeSpan.FromTicks((long)Math.Round(seconds * TimeSpan.TicksPerSecond));
    }

    /// <summary>A TimeSpan to seconds.</summary>
    public static double GetDuration(TimeSpan duration)
    {
        return (double)duration.Ticks / TimeSpan.TicksPerSecond;
    }
}
