/*
 * Holds results column by column: each public array is one column, and the same index across the
 * arrays is one row. The numRows constructors allocate the columns, and PhasorsTable.Init does the
 * same again for a reused table. The parameterless constructors leave every array column null.
 * SegmentsTable and SysLogEventTable write CSV: the static header method goes first, then the row
 * method, whose field order matches that header. PhasorsTable collects disposable items and
 * releases them in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace Osprey.Common.DataContracts.DataTables
{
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

        /// <summary>The PhasorBands value of each row; null when the meter database has no such column (every row is a synchro phasor).</summary>
        public int[] PhasorType;

        /// <summary>
        /// One shared instance whose allocated columns all have length zero, so loops over its rows
        /// do nothing.
        /// </summary>
        public static readonly PhasorsTable EmptyTable = new PhasorsTable(0);

        public PhasorsTable()
        {
            //Default Constructor
        }

        /// <summary>
        /// Allocates seven columns. VoltagePhasors, CurrentPhasors and PhasorType stay null.
        /// Phasors gets only its outer array, and each row's byte[] stays null until it is
        /// assigned.
        /// </summary>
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
        /// Filled by AddDisposableItem and emptied by Dispose.
        /// </summary>
        private readonly List<IDisposable> _disposableItems = new List<IDisposable>();

        /// <summary>Sizes the columns for numRows rows (a pooled table is reused with new sizes).</summary>
        public void Init(int numRows)
        {
            // Fresh arrays are made on each call, so no value from the previous use survives. The
            // call covers the same seven columns as the sized constructor; VoltagePhasors,
            // CurrentPhasors and PhasorType keep whatever they held.
            PhasorID = new int[numRows];
            METER_POINT_ID = new int[numRows];
            SEG_ID = new int[numRows];
            MeterIndex = new int[numRows];
            MEASUREMENT_DATE_UTC = new DateTime[numRows];
            Phasors = new byte[numRows][];
            NumPhasors = new int[numRows];
        }

        /// <summary>
        /// The FCAS rows of one phasor row (PhasorBands.FCAS): the layout of their records is in no file of the
        /// repository, so they cannot be decoded here.
        /// </summary>
        public int LoadFcasRows(BinaryReader reader, TableDataHandler tableData, ScaleFactors scaleFactors, Framework.FieldMapper mapper, bool hasCurrent,
                                DateTime measurementDate, decimal loadOhms, Func<DateTime, int> addRow)
        {
            throw new NotSupportedException("The FCAS phasor record layout is not in the repository.");
        }

        /// <summary>Something (such as the pool lease of this table) that Dispose releases.</summary>
        public void AddDisposableItem(IDisposable item)
        {
            _disposableItems.Add(item);
        }

        public void Dispose()
        {
            // Items are disposed in the order they were added. If one throws, the later ones are
            // not disposed and the list is not cleared. After a full pass the list is empty, so a
            // second Dispose disposes nothing again.
            foreach (var item in _disposableItems)
            {
                item.Dispose();
            }
            _disposableItems.Clear();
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
        /// Created even by the parameterless constructor, so it is never null.
        /// </summary>
        public Dictionary<int, string> MeterpointNameLookup = new Dictionary<int, string>();

        /// <summary>
        /// Allocates all seven columns, each numRows long.
        /// </summary>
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

        public static void WriteCsvHeader(StreamWriter writer)
        {
            // BlobDecoderSetKey has no CSV column; the other six columns appear in the same order
            // as in WriteToCsv.
            writer.WriteLine("SegmentID,Timestamp,SegmentEndTimestamp,ConfigKey,MeterPointID,ConfigID");
        }

        public void WriteToCsv(StreamWriter writer)
        {
            // The row count comes from SegmentID.Length, so every other column must be at least
            // that long. A null SegmentEndTimestamp formats as an empty field, and strings are
            // written without quoting.
            for (int i = 0; i < SegmentID.Length; i++)
            {
                writer.WriteLine("{0},{1},{2},{3},{4},{5}", SegmentID[i], Timestamp[i], SegmentEndTimestamp[i],
                    ConfigKey[i], MeterPointID[i], ConfigId[i]);
            }
        }
    }

	[Serializable()]
	public class SysLogEventTable
	{
		/// <summary>
		/// These values are stored as bytes in Severity; by declaration order Trace is 0 and
		/// Critical is 5.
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

		/// <summary>
		/// These values are stored as bytes in Type, numbered 0 (System) to 8 (OperatingSystem) by
		/// declaration order.
		/// </summary>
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
            // Eight columns, with no comma after the last one. SysLogEventID, LogNamespace,
            // LogCode, LogParameters and Exception are not exported.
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
            // Each field is followed by a comma. The byte casts print the enum name (Severity 4
            // prints Error), and a byte with no matching member prints as its number. The text
            // fields go through MeterPointsMeterTable.CsvField with a comma separator.
            writer.Write("{0},", Timestamp[rowID]);
            writer.Write("{0},", (SysLogEventTable.LogSeverity)Severity[rowID]);      
            writer.Write("{0},", (SysLogEventTable.LogType)Type[rowID]);            
            writer.Write("{0},", MeterPointsMeterTable.CsvField(Thread[rowID], ","));
            writer.Write("{0},", MeterPointsMeterTable.CsvField(Message[rowID], ","));
            writer.Write("{0},", MeterPointsMeterTable.CsvField(ExceptionMessage[rowID], ","));            
            writer.Write("{0},", MeterPointsMeterTable.CsvField(Username[rowID], ","));
            writer.Write("{0},", MeterPointsMeterTable.CsvField(OspreyUser[rowID], ","));
            writer.WriteLine();
        }
	}
}
