using System;
using Osprey.Common.DataContracts.Controls;
using Osprey.Light.Client.Features.Graphs.Enums;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    /// <summary>
    /// One stretch of stored data of a meter point or meter, as the server's data-range query reports it: from
    /// Timestamp to EndTimestamp (UTC), RangeCount records of the table's period, the latest at MaxTimestamp.
    /// </summary>
    public class DataAvailabilityModel : IDataAvailability
    {
        public DataAvailabilityModel(int id, string name, DateTime endTimestamp, DateTime maxTimestamp, int rangeCount, int period, GraphMode graphMode, DateTime timestamp)
        {
            Id = id;
            Name = name;
            EndTimestamp = endTimestamp;
            MaxTimestamp = maxTimestamp;
            RangeCount = rangeCount;
            Period = period;
            GraphMode = graphMode;
            Timestamp = timestamp;
        }

        public int Id { get; }
        public string Name { get; }
        public DateTime Timestamp { get; }
        public DateTime EndTimestamp { get; }
        public DateTime MaxTimestamp { get; }
        public int RangeCount { get; }
        public int Period { get; }
        public GraphMode GraphMode { get; }

        public DateTime StartDate => Timestamp.ToLocalTime();
        public DateTime EndDate => EndTimestamp.ToLocalTime();
        public double Duration => (EndDate - StartDate).TotalSeconds;
    }
}
