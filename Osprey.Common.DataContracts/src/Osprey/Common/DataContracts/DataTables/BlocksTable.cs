using System;
using System.Linq;

namespace Osprey.Common.DataContracts.DataTables;

/// <summary>
/// Represents data to be transfered in a DataTable for blocks (WaveBlock, RmsBlock, Cycles, Harmonics) (2 or more system memories)
/// </summary>
[Serializable]
public class BlocksTable
{
    /// <summary>
    /// Static declaration of empty BlocksTable
    /// </summary>
    public static readonly BlocksTable EmptyTable = new(0);

    /// <summary>
    /// An array of BlockIDs
    /// </summary>
    public int[] BlockID;

    /// <summary>
    /// An array of MeterPointIDs
    /// </summary>
    public int[] MeterPointID;

    /// <summary>
    /// An array of SegmentIDs
    /// </summary>
    public int[] SegmentID;

    /// <summary>
    /// An array of MeterIndexes
    /// </summary>
    public byte[] MeterIndex;

    /// <summary>
    /// An array of Timestamps
    /// </summary>
    public DateTime[] Timestamp;

    /// <summary>
    /// An array of Periods
    /// </summary>
    public int[] Period;

    /// <summary>
    /// An array of HasCurrentData
    /// </summary>
    public bool[] HasCurrentData;

    /// <summary>
    /// An array of WaveHeader
    /// </summary>
    public byte[][] WaveHeader;

    /// <summary>
    /// An array of Waves data (byte[])
    /// </summary>
    public byte[][] Waves;

    /// <summary>
    /// An array of RmsData
    /// </summary>
    public byte[][] RmsData;

    /// <summary>
    /// An array of CycleData
    /// </summary>
    public byte[][] CycleData;

    /// <summary>
    /// An array of Harmonics (one-based) data (HarmonicsDataTransfer[])
    /// </summary>
    public HarmonicsDataTransfer[] Harmonics;

    /// <summary>
    /// An array of HarmonicsAngles (zero-based) data (HarmonicsAngles[])
    /// </summary>
    public HarmonicsAngles[] HarmonicsAngles;

    /// <summary>
    /// Initializes a new instance of the <see cref="BlocksTable"/> class.
    /// </summary>
    [Obsolete("Do not use - public only for serialization")]
    public BlocksTable()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BlocksTable"/> class. With specified # of rows.
    /// </summary>
    /// <param name="numRows">The # of rows to initialize this table to.</param>
    public BlocksTable(int numRows) {
        // Every array gets the same length, so index i in each array belongs to the same row. A
        // numRows of zero gives empty arrays, as EmptyTable uses. A negative value throws.
        BlockID = new int[numRows];
        MeterPointID = new int[numRows];
        SegmentID = new int[numRows];
        MeterIndex = new byte[numRows];
        Timestamp = new DateTime[numRows];
        Period = new int[numRows];
        HasCurrentData = new bool[numRows];
        // Only the outer arrays are allocated here. Each row's byte array stays null until a
        // caller assigns it.
        RmsData = new byte[numRows][];
        WaveHeader = new byte[numRows][];
        Waves = new byte[numRows][];
        CycleData = new byte[numRows][];
        // Harmonics and HarmonicsAngles start with default elements. The list-based builder never
        // fills them, so they stay that way after conversion.
        Harmonics = new HarmonicsDataTransfer[numRows];
        HarmonicsAngles = new HarmonicsAngles[numRows];
    }

    /// <summary>
    /// Check if this table has data available.
    /// </summary>
    /// <returns>True if a BlockId is greater than zero.</returns>
    public bool HasDataAvailable()
    {
        // An empty table returns false, and so do rows whose BlockID is zero or negative. A table
        // made by the parameterless constructor has a null BlockID, so this call throws.
        return BlockID.Any(x => x > 0);
    }
}
