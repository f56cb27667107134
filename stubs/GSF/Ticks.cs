// Stand-in for GSF's Ticks (GSF.Ticks): a 100-ns timestamp that converts to and from long and DateTime.
namespace GSF;

/// <summary>
/// A point in time as 100-nanosecond ticks, the same unit as <see cref="DateTime.Ticks"/>.
/// </summary>
[Serializable]
public readonly struct Ticks : IComparable<Ticks>, IEquatable<Ticks>
{
    public const long PerSecond = TimeSpan.TicksPerSecond;
    public const long PerMillisecond = TimeSpan.TicksPerMillisecond;
    public const long PerMicrosecond = TimeSpan.TicksPerMillisecond / 1000;

    public readonly long Value;

    public Ticks(long value) => Value = value;

    public Ticks(DateTime value) => Value = value.Ticks;

    /// <summary>Whole seconds of this timestamp, without the fraction.</summary>
    public Ticks BaselinedTimestamp(BaselineTimeInterval interval) => interval switch
    {
        BaselineTimeInterval.Second => new Ticks(Value - Value % PerSecond),
        BaselineTimeInterval.Minute => new Ticks(Value - Value % TimeSpan.TicksPerMinute),
        BaselineTimeInterval.Hour => new Ticks(Value - Value % TimeSpan.TicksPerHour),
        BaselineTimeInterval.Day => new Ticks(Value - Value % TimeSpan.TicksPerDay),
        BaselineTimeInterval.Month => new Ticks(new DateTime(new DateTime(Value).Year, new DateTime(Value).Month, 1).Ticks),
        _ => new Ticks(new DateTime(new DateTime(Value).Year, 1, 1).Ticks)
    };

    public static implicit operator long(Ticks ticks) => ticks.Value;
    public static implicit operator Ticks(long value) => new Ticks(value);
    public static implicit operator DateTime(Ticks ticks) => new DateTime(ticks.Value);
    public static implicit operator Ticks(DateTime value) => new Ticks(value.Ticks);

    public int CompareTo(Ticks other) => Value.CompareTo(other.Value);
    public bool Equals(Ticks other) => Value == other.Value;
    public override bool Equals(object obj) => obj is Ticks other && Equals(other);
    public override int GetHashCode() => Value.GetHashCode();
    public override string ToString() => new DateTime(Value).ToString("yyyy-MM-dd HH:mm:ss.fffffff");
}
