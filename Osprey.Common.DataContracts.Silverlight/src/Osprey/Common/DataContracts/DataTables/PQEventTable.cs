/*
 * Holds power-quality events as parallel arrays, where index i in every array is one event. It
 * writes a four-column CSV header and rows, and TrimToRows keeps only the first rows of every
 * column. The numRows constructor allocates every array, while the parameterless one leaves them
 * all null.
 */
using System.IO;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.DataContracts.DataTables
{
    [System.Serializable]
    public class PQEventTable
    {
        public int[] MeterPointID;
        public int[] SegmentID;
        public System.DateTime[] Timestamp;
        public int[] PQEventID;
        public int[] MonitorID;
        public string[] Message;
        public byte[] Severity;
        public int[] GroupID;
        public byte[][] Payload;
        public string[] ContWaveIds;

        public PQEventTable()
        {
            //keep this here
        }

        public PQEventTable(int numRows)
        {
            PQEventID = new int[numRows];
            MeterPointID = new int[numRows];
            SegmentID = new int[numRows];
            Timestamp = new System.DateTime[numRows];
            MonitorID = new int[numRows];
            Message = new string[numRows];
            Severity = new byte[numRows];
            GroupID = new int[numRows];
            Payload = new byte[numRows][];
            ContWaveIds = new string[numRows];
        }

        public static void WriteCsvHeader(StreamWriter writer)
        {
            writer.Write("MEASUREMENT_DATE_UTC,");
            writer.Write("METER_POINT_ID,");
            writer.Write("SEG_ID,");
            writer.Write("EVENT_MESSAGE,");
            writer.WriteLine();
        }

        public void WriteCsvRow(StreamWriter writer, int rowID)
        {
            // The F specifiers drop trailing zeros from the fraction, so half a second prints as
            // ".5" rather than ".500000".
            writer.Write("{0},", Timestamp[rowID].ToString("yyyy-MM-dd HH:mm:ss.FFFFFF"));
            writer.Write("{0},", MeterPointID[rowID]);
            writer.Write("{0},", SegmentID[rowID]);
            // A comma, a quote or a line break inside the message has it quoted.
            writer.Write("{0},", MeterPointsMeterTable.QuoteCsvField(Message[rowID]));
            writer.WriteLine();
        }

        /// <summary>
        /// Returns this same instance when the length already matches. Otherwise it copies the
        /// first numRows rows into a new table, so trimming 10 rows to 3 keeps rows 0 to 2. A
        /// numRows larger than the current length makes Array.Copy throw. The payload arrays are
        /// shared between the two tables, not copied.
        /// </summary>
        public PQEventTable TrimToRows(int numRows)
        {
            if (PQEventID.Length == numRows)
            {
                return this;
            }

            PQEventTable trimmedTable = new PQEventTable(numRows);
            // A zero-row request returns the freshly allocated empty arrays without copying
            // anything.
            if (numRows == 0)
            {
                return trimmedTable;
            }

            System.Array.Copy(PQEventID, trimmedTable.PQEventID, numRows);
            System.Array.Copy(MeterPointID, trimmedTable.MeterPointID, numRows);
            System.Array.Copy(SegmentID, trimmedTable.SegmentID, numRows);
            System.Array.Copy(Timestamp, trimmedTable.Timestamp, numRows);
            System.Array.Copy(MonitorID, trimmedTable.MonitorID, numRows);
            System.Array.Copy(Message, trimmedTable.Message, numRows);
            System.Array.Copy(Severity, trimmedTable.Severity, numRows);
            System.Array.Copy(GroupID, trimmedTable.GroupID, numRows);
            System.Array.Copy(Payload, trimmedTable.Payload, numRows);
            System.Array.Copy(ContWaveIds, trimmedTable.ContWaveIds, numRows);

            return trimmedTable;
        }
    }
}
