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
}
