/*
 * Stores frequency measurements as parallel column arrays, one index per row. The arrays can be
 * sized up front, trimmed to the rows actually filled, written out as CSV and have their meter
 * point ids remapped.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Osprey.Common.DataContracts.DataTables;

[Serializable]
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
    public byte[] IecFlagged;

    [Obsolete("Do not use - public only for serialization")]
    public MDATA_10SF()
    {
    }

    public MDATA_10SF(int numRows)
    {
        FrequencyDataID = new int[numRows];
        METER_POINT_ID = new int[numRows];
        SEG_ID = new int[numRows];
        MeterIndex = new int[numRows];
        MEASUREMENT_DATE_UTC = new DateTime[numRows];
        M_FREQUENCY = new double[numRows];
        NumCycles = new int[numRows];
        Duration = new int[numRows];
        IecFlagged = new byte[numRows];
    }

    /// <summary>
    /// Only FrequencyDataID's length is checked before resizing, so all arrays are assumed to share
    /// one length; Array.Resize keeps the first numRows values of each.
    /// </summary>
    public void Trim(int numRows)
    {
        if (numRows == FrequencyDataID.Length)
        {
            return;
        }
        Array.Resize(ref METER_POINT_ID, numRows);
        Array.Resize(ref SEG_ID, numRows);
        Array.Resize(ref MEASUREMENT_DATE_UTC, numRows);
        Array.Resize(ref M_FREQUENCY, numRows);
        Array.Resize(ref FrequencyDataID, numRows);
        Array.Resize(ref MeterIndex, numRows);
        Array.Resize(ref NumCycles, numRows);
        Array.Resize(ref Duration, numRows);
        Array.Resize(ref IecFlagged, numRows);
    }

    /// <summary>
    /// Five columns, in the same order WriteCsvRow uses; M_IEC_FLAGGED is the header for
    /// IecFlagged.
    /// </summary>
    public static void WriteCsvHeader(StreamWriter writer, string separator)
    {
        writer.Write("MEASUREMENT_DATE_UTC{0}", separator);
        writer.Write("METER_POINT_ID{0}", separator);
        writer.Write("SEG_ID{0}", separator);
        writer.Write("M_FREQUENCY{0}", separator);
        writer.Write("M_IEC_FLAGGED");
        writer.WriteLine();
    }

    public void WriteCsvRow(StreamWriter writer, int rowID, string separator)
    {
        // Values are written with the writer's default formatting, so date and decimal text follow
        // its culture.
        writer.Write("{0}{1}", MEASUREMENT_DATE_UTC[rowID], separator);
        writer.Write("{0}{1}", METER_POINT_ID[rowID], separator);
        writer.Write("{0}{1}", SEG_ID[rowID], separator);
        writer.Write("{0}{1}", M_FREQUENCY[rowID], separator);
        writer.Write("{0}", IecFlagged[rowID]);
        writer.WriteLine();
    }

    /// <summary>
    /// Rewrites each row's meter point id through the lookup. Rows with SEG_ID 0 are skipped, and
    /// any other row whose id is missing from the lookup makes the Dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public void MapMeterPoints(Dictionary<int, int> meterPointLookup)
    {
        for (var j = 0; j < METER_POINT_ID.Length; j++)
        {
            if (SEG_ID[j] == 0) continue;
            METER_POINT_ID[j] = meterPointLookup[METER_POINT_ID[j]];
        }
    }
}
