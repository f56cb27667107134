using System;
using System.Collections.Generic;
using System.IO;


namespace Osprey.Common.DataContracts.DataTables
{
    /// <summary>
    /// Column table: each field is one column and row i is index i in every array, so all arrays
    /// must have the same length.
    /// </summary>
    [Serializable()]
    public class MDATA_10SF
	{
        public int[] METER_POINT_ID;
        public int[] SEG_ID;
        public DateTime[] MEASUREMENT_DATE_UTC;

        public double[] M_FREQUENCY;
        public int[] FrequencyDataID;
        public int[] MeterIndex;
        public int[] NumCycles;
        public int[] Duration;
		
		public MDATA_10SF()
		{
			//Default Constructor
		}

		/// <summary>
		/// Allocates every column with numRows entries. The parameterless constructor leaves all
		/// columns null.
		/// </summary>
		public MDATA_10SF(int numRows)
		{
            FrequencyDataID = new int[numRows];
            METER_POINT_ID = new int[numRows];
			SEG_ID = new int[numRows];
			MeterIndex = new int[numRows];
            MEASUREMENT_DATE_UTC = new DateTime[numRows];
            M_FREQUENCY = new Double[numRows];
            NumCycles = new int[numRows];
            Duration = new int[numRows];
		}

        /// <summary>
        /// Writes four columns in the same order WriteCsvRow writes them. Keep both in step when a
        /// column is added.
        /// </summary>
        public static void WriteCsvHeader(StreamWriter writer, string separator = ",")
        {
            writer.Write("MEASUREMENT_DATE_UTC{0}", separator);
            writer.Write("METER_POINT_ID{0}", separator);
            writer.Write("SEG_ID{0}", separator);
            writer.Write("M_FREQUENCY");
            writer.WriteLine();
        }

        /// <summary>
        /// Values are formatted by String.Format with the current culture, so date and decimal
        /// formats follow the machine settings. A rowID outside the columns throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void WriteCsvRow(StreamWriter writer, int rowID, string separator = ",")
        {
            writer.Write("{0}{1}", MEASUREMENT_DATE_UTC[rowID], separator);
            writer.Write("{0}{1}", METER_POINT_ID[rowID], separator);
            writer.Write("{0}{1}", SEG_ID[rowID], separator);
            writer.Write("{0}{1}", M_FREQUENCY[rowID], separator);
            writer.WriteLine();
        }

        /// <summary>
        /// Overwrites METER_POINT_ID in place with the mapped id, so a second call maps
        /// already-mapped ids again. An id missing from the lookup throws KeyNotFoundException.
        /// Rows with SEG_ID 0 keep their raw id.
        /// </summary>
        public void MapMeterPoints(Dictionary<int, int> meterPointLookup)
        {
            for (int i = 0; i < METER_POINT_ID.Length; i++)
            {
                // Use fake segments with a segment id of 0 for meters with no data
                if (SEG_ID[i] != 0)
                {
                    METER_POINT_ID[i] = meterPointLookup[METER_POINT_ID[i]];
                }
            }
        }


	}

    [Serializable()]
    public class PhasorsTable : IDisposable
    {
        public DateTime[] MEASUREMENT_DATE_UTC;
        public int[] METER_POINT_ID;
        public int[] SEG_ID;

        // The phasors column in its raw binary form
        public byte[][] VoltagePhasors;
        public byte[][] CurrentPhasors;

        public int[] PhasorID;
        public int[] MeterIndex;

        // A compact C# representation of the phasors of each refsegment
        // and the number of phasors in the refsegment
        public int[] NumPhasors;
        public byte[][] Phasors;

        /// <summary>
        /// One shared instance with zero-length columns. Replacing its arrays would change them for
        /// every user.
        /// </summary>
        public static readonly PhasorsTable EmptyTable = new PhasorsTable(0);

        public PhasorsTable()
        {
            //Default Constructor
        }

        public PhasorsTable(int numRows)
        {
            PhasorID = new int[numRows];
            METER_POINT_ID = new int[numRows];
            SEG_ID = new int[numRows];
            MeterIndex = new int[numRows];
            MEASUREMENT_DATE_UTC = new DateTime[numRows];
            Phasors = new byte[numRows][];
            NumPhasors = new int[numRows];
        }

        /// <summary>
        /// There is nothing to release, so this does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }


    [Serializable()]   
    public class SegmentsTable
    {
        public int[] SegmentID;
        public DateTime[] Timestamp;
        public DateTime?[] SegmentEndTimestamp;
        public string[] ConfigKey;
        public int[] ConfigId;
        public String[] BlobDecoderSetKey;
        public int[] MeterPointID;

        /// <summary>
        /// Set by the field initializer, so it is non-null under both constructors.
        /// </summary>
        public Dictionary<int, string> MeterpointNameLookup = new Dictionary<int, string>();

        public SegmentsTable(int numRows)
        {

            SegmentID = new int[numRows];
            Timestamp = new DateTime[numRows];
            SegmentEndTimestamp = new DateTime?[numRows];
            ConfigKey = new String[numRows];
			ConfigId = new int[numRows]; 	
            MeterPointID = new int[numRows];
            BlobDecoderSetKey = new String[numRows];
        }

        public SegmentsTable()
        {
            //Default Constructor
        }

        /// <summary>
        /// The column order here must match WriteToCsv. BlobDecoderSetKey is not exported.
        /// </summary>
        public static void WriteCsvHeader(StreamWriter writer)
        {
            writer.WriteLine("SegmentID,Timestamp,SegmentEndTimestamp,ConfigKey,MeterPointID,ConfigID");
        }

        public void WriteToCsv(StreamWriter writer)
        {
            for (int i = 0; i < SegmentID.Length; i++)
            {
                // A null SegmentEndTimestamp prints as an empty field.
                writer.WriteLine("{0},{1},{2},{3},{4},{5}", SegmentID[i], Timestamp[i], SegmentEndTimestamp[i],
                    ConfigKey[i], MeterPointID[i], ConfigId[i]);
            }
        }
    }

	[Serializable()]
	public class SysLogEventTable
	{
		/// <summary>
		/// Severity is stored as a byte holding the member's position, so reordering or inserting
		/// members changes how stored rows read. The same holds for LogType and Type.
		/// </summary>
		public enum LogSeverity
		{
			Trace,
			Debug,
			Info,
			Warning,
			Error,
			Critical
		}

		public enum LogType
		{
			System,
			DSP,
			Application,
			Monitor,
			MeterGateway,
			DiagnosticsGateway,
			Android,
            OtherApplication,
            OperatingSystem
		}

		public int[] SysLogEventID;
		public byte[] Type;
		public String[] Message;
		public DateTime[] Timestamp;
		public byte[] Severity;
		public String[] Thread;
		public int[] LogNamespace;
		public int[] LogCode;
		public String[] LogParameters;
		public String[] ExceptionMessage;
		public String[] Exception;
		public String[] Username;
        public String[] OspreyUser;
		
		public SysLogEventTable()
		{
			//Default Constructor
		}

		public SysLogEventTable(int numRows)
		{
			SysLogEventID = new int[numRows];
			Type = new byte[numRows];
			Message = new String[numRows];
			Timestamp = new DateTime[numRows];
			Severity = new byte[numRows];
			Thread = new String[numRows];
			LogNamespace = new int[numRows];
			LogCode = new int[numRows];
			LogParameters = new String[numRows];
			ExceptionMessage = new String[numRows];
			Exception = new String[numRows];
			Username = new String[numRows];
            OspreyUser = new String[numRows];
		}

        public static void WriteCsvHeader(StreamWriter writer)
        {
            writer.Write("Timestamp,");
            writer.Write("Severity,");
            writer.Write("Type,");
            writer.Write("Thread,");
            writer.Write("Message,");
            writer.Write("ExceptionMessage,");
            writer.Write("Username,");
            writer.Write("OspreyUser");
            writer.WriteLine();
        }

        public void WriteCsvRow(StreamWriter writer, int rowID)
        {
            writer.Write("{0},", Timestamp[rowID]);
            // A byte outside the defined members prints as its number instead of a name.
            writer.Write("{0},", (SysLogEventTable.LogSeverity)Severity[rowID]);      
            writer.Write("{0},", (SysLogEventTable.LogType)Type[rowID]);            
            writer.Write("{0},", Thread[rowID]);
            writer.Write("{0},", Message[rowID]);
            writer.Write("{0},", ExceptionMessage[rowID]);            
            writer.Write("{0},", Username[rowID]);
            writer.Write("{0},", OspreyUser[rowID]);
            writer.WriteLine();
        }
	}
}
