/*
 * Holds power-quality events in columnar form: ten parallel arrays where one index addresses the
 * same row in every array. The sized constructor allocates all of them. CSV export writes four of
 * the columns per row. TrimToRows shortens a table that was allocated with more rows than were
 * filled.
 */
using System;
using System.IO;

namespace Osprey.Common.DataContracts.DataTables
{
    [Serializable]
    public class PQEventTable
    {
        public int[] MeterPointID;
        public int[] SegmentID;
        public DateTime[] Timestamp;
        public int[] PQEventID;
        public int[] MonitorID;
        public string[] Message;
        public byte[] Severity;
        public int[] GroupID;
        public byte[][] Payload;
        public string[] ContWaveIds;

        /// <summary>
        /// Leaves every column null; the row methods need the arrays assigned before use.
        /// </summary>
        public PQEventTable()
        {

        }

        /// <summary>
        /// A negative numRows makes the first allocation throw OverflowException.
        /// </summary>
        public PQEventTable(int numRows)
        {
            PQEventID = new int[numRows];
            MeterPointID = new int[numRows];
            SegmentID = new int[numRows];
            Timestamp = new DateTime[numRows];
            MonitorID = new int[numRows];
            Message = new string[numRows];
            Severity = new byte[numRows];
            GroupID = new int[numRows];
            Payload = new byte[numRows][];
            ContWaveIds = new string[numRows];
        }

        /// <summary>
        /// Both the header and each row end every field with a comma before the line break, so the
        /// four columns line up.
        /// </summary>
        public static void WriteCsvHeader(StreamWriter writer)
        {
            writer.Write("MEASUREMENT_DATE_UTC,");
            writer.Write("METER_POINT_ID,");
            writer.Write("SEG_ID,");
            writer.Write("EVENT_MESSAGE,");
            writer.WriteLine();
        }

        /// <summary>
        /// A message containing a comma, a quote or a line break is quoted. FFFFFF drops trailing
        /// zero fractions, so the width varies.
        /// </summary>
        public void WriteCsvRow(StreamWriter writer, int rowID)
        {
            writer.Write("{0},", Timestamp[rowID].ToString("yyyy-MM-dd HH:mm:ss.FFFFFF"));
            writer.Write("{0},", MeterPointID[rowID]);
            writer.Write("{0},", SegmentID[rowID]);
            writer.Write("{0},", MeterPointsMeterTable.CsvField(Message[rowID], ","));
            writer.WriteLine();
        }

        public PQEventTable TrimToRows(int numRows)
        {
            // Only PQEventID's length is compared; when it already equals numRows the same
            // instance comes back, not a copy.
            if (PQEventID.Length == numRows)
            {
                return this;
            }

            var rtnVal = new PQEventTable(numRows);

            // A zero count returns a table of empty arrays without copying anything.
            if (numRows == 0)
            {
                return rtnVal;
            }

            // Copies the first numRows rows; Array.Copy throws if numRows exceeds the current
            // length. Payload rows are references, so the new table shares each byte array with
            // this one.
            Array.Copy(PQEventID, rtnVal.PQEventID, numRows);
            Array.Copy(MeterPointID, rtnVal.MeterPointID, numRows);
            Array.Copy(SegmentID, rtnVal.SegmentID, numRows);
            Array.Copy(Timestamp, rtnVal.Timestamp, numRows);
            Array.Copy(MonitorID, rtnVal.MonitorID, numRows);
            Array.Copy(Message, rtnVal.Message, numRows);
            Array.Copy(Severity, rtnVal.Severity, numRows);
            Array.Copy(GroupID, rtnVal.GroupID, numRows);
            Array.Copy(Payload, rtnVal.Payload, numRows);
            Array.Copy(ContWaveIds, rtnVal.ContWaveIds, numRows);

            return rtnVal;
        }
    }
}
