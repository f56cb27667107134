/*
 * Holds one alarm record: its start time and latest timestamp, three readings, and the monitor and
 * meter it belongs to. The BinaryReader constructor reads a fixed layout of two Int64 timestamps,
 * three doubles, an Int32 monitor id and one byte for the meter index. MeterPointName, ConfigKey
 * and ScaleFactors are not read from the stream and are left for callers to set.
 */
using System;
using System.IO;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    public class AlarmInfo
    {
		public DateTime Timestamp;

        public DateTime StartTime;

        public TimeSpan Duration => Timestamp - StartTime;

        public float[] Values = new float[3];

        public int MonitorID;

        public int MeterIndex;

        public string MeterPointName;

        public string ConfigKey;

        public ScaleFactors ScaleFactors;

        [Obsolete]
        public AlarmInfo()  // required for serializer
        { }

        public AlarmInfo(BinaryReader reader)
        {
			Timestamp = DuoData.ConvertTimestamp(reader.ReadInt64());
            StartTime = DuoData.ConvertTimestamp(reader.ReadInt64());
            for (int i = 0; i < Values.Length; ++i)
            {
                // Each reading is stored as a double in the stream but kept as a float, so
                // precision beyond float is lost.
                Values[i] = (float)reader.ReadDouble();
            }

            MonitorID = reader.ReadInt32();
            // Only one byte is read, so the index is always between 0 and 255.
            MeterIndex = reader.ReadByte();
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}s]: {2}({3}) {4}, {5}, {6}",
                StartTime,
                (Timestamp - StartTime).TotalSeconds,
                MeterPointName,
                MonitorID,
                Values[0],
                Values[1],
                Values[2]);
        }
    }
}
