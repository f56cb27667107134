using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Used to represent an x,y coordinate pair in data contracts.
    /// </summary>
    [DataContract, Serializable]
    public class GraphPoint
    {
        /// <summary>
        /// The default parameterless constructor.
        /// </summary>
        public GraphPoint()
        {
        }

        public GraphPoint(DateTime timestampUtc, double value)
        {
            TimestampUTC = timestampUtc;
            Value = value;
            // Every point built this way is also printed to the console in local time.
            Console.WriteLine("{0} {1}", TimestampLocal.ToString("yyyy-MM-dd HH:mm:ss.fffffff"), Value);
        }

        /// <summary>
        /// Constructor that is convenient for graphing.
        /// </summary>
        /// <param name="ticks">The number of 100-nanosecond ticks since 1/1/1/ 12:00am</param>
        /// <param name="value"></param>
        public GraphPoint(long ticks, double value)
        {
            // Ticks are taken as UTC and must lie within the DateTime range, or the constructor
            // throws.
            TimestampUTC = new DateTime(ticks, DateTimeKind.Utc);
            Value = value;
        }

        [DataMember]
        public DateTime TimestampUTC { get; set; }

        public DateTime TimestampLocal
        {
            // Converted on each read, not stored or serialized.
            get { return TimestampUTC.ToLocalTime(); }
        }

        [DataMember]
        public double Value { get; set; }

        //only used to indicate relative time for PQ events report, doesn't need to be serialized
        public double RelativeTime { get; set; }
    }
}
