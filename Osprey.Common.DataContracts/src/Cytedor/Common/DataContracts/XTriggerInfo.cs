using System;
using System.IO;
using System.Linq;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// This class handles GetSetLog responses with binary formatted Trigger Infromation
	/// </summary>
	[Serializable]
	public class XTriggerInfo
	{
		/// <summary>
		/// Assigned MeterPoint
		/// </summary>
		public int MeterPointID;
		/// <summary>
		/// Assigned Monitor
		/// </summary>
		public int MonitorID;
		/// <summary>
		/// See ConvertTimestamp for the correct format
		/// </summary>
		public long Timestamp;
		/// <summary>
		/// Duration in Ticks (System.Int64) of the event
		/// </summary>
		public long Duration;
		/// <summary>
		/// True for start of event, false for end
		/// </summary>
		public bool IsStartOfEvent;
		public int StartPreStoreTime;
		public int StartPostStoreTime;
		public int StopPreStoreTime;
		public int StopPostStoreTime;
		public bool StoreWaves;
		public bool StoreCycles;
		/// <summary>
		/// RMS store?
		/// </summary>
		public bool StoreRms;
		public bool StoreHarmonics;

		/// <summary>
		/// Create a DUO Event Setting from a binary formatted DUO response
		/// </summary>
		/// <param name="reader">BinaryReader object linked to the TCP Socket</param>
		public XTriggerInfo(System.IO.BinaryReader reader)
		{
			// Field order and sizes define the wire layout and must match ToByteArray exactly.
			MeterPointID = reader.ReadInt32();
			MonitorID = reader.ReadInt32();
			Timestamp = reader.ReadInt64();
			Duration = reader.ReadInt64();
			IsStartOfEvent = reader.ReadBoolean();
			 // Three padding bytes after the boolean keep the following Int32 fields at a 4-byte
			 // offset.
			 reader.ReadBytes(3);
			StartPreStoreTime = reader.ReadInt32();
			StartPostStoreTime = reader.ReadInt32();
			StopPreStoreTime = reader.ReadInt32();
			StopPostStoreTime = reader.ReadInt32();
			StoreWaves = reader.ReadBoolean();
			StoreCycles = reader.ReadBoolean();
			StoreRms = reader.ReadBoolean();
			StoreHarmonics = reader.ReadBoolean();
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public XTriggerInfo()
		{
		}

		/// <summary>
		/// Converts the instance to a byte[]
		/// </summary>
		/// <returns></returns>
		public byte[] ToByteArray()
		{
			// The writer is never disposed. ToArray still returns everything, because BinaryWriter
			// writes through to the MemoryStream.
			var result = new MemoryStream();
			var writer = new BinaryWriter(result);

			writer.Write(MeterPointID);
			writer.Write(MonitorID);
			writer.Write(Timestamp);
			writer.Write(Duration);
			writer.Write(IsStartOfEvent);
			// Padding counterpart of the three bytes skipped when reading. The total record is
			// 4+4+8+8+1+3+16+4 = 48 bytes.
			writer.Write(new byte[3]);
			writer.Write(StartPreStoreTime);
			writer.Write(StartPostStoreTime);
			writer.Write(StopPreStoreTime);
			writer.Write(StopPostStoreTime);
			writer.Write(StoreWaves);
			writer.Write(StoreCycles);
			writer.Write(StoreRms);
			writer.Write(StoreHarmonics);
			return result.ToArray();
		}
	}
}
