using System;

namespace Osprey.Light.Reports.Interfaces
{
    /// <summary>
    /// A graph row: "D" data rows carry the gap-free segment number in Series, "E" event rows only a Timestamp.
    /// </summary>
    public interface ISource
    {
        string Type { get; set; }
        int? Series { get; set; }
        DateTime Timestamp { get; set; }
    }
}
