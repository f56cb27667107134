using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Common.DataContracts.DataTables;

/// <summary>
/// Represents data to be transfered in a DataTable for blocks (WaveBlock, RmsBlock, Cycles, Harmonics) (2 or more system memories)
/// </summary>
[Serializable]
public class BlocksTableList
{
    /// <summary>
    /// Converts this <see cref="BlocksTableList"/> to a <see cref="DataTables.BlocksTable"/>
    /// </summary>
    /// <returns>The converted BlocksTable</returns>
    public BlocksTable ToBlocksTable()
    {
        // The row count comes from MeterPointID, but the initializer then replaces every array
        // except Harmonics and HarmonicsAngles with copies of the lists. The lists are not checked
        // against each other, so columns of unequal length carry over as they are. Only Harmonics
        // and HarmonicsAngles are sized by MeterPointID.Count. The byte arrays in each row are
        // passed on as the same references, not copied.
        return new BlocksTable(MeterPointID.Count)
        {
            BlockID = BlockID.ToArray(),
            MeterPointID = MeterPointID.ToArray(),
            SegmentID = SegmentID.ToArray(),
            MeterIndex = MeterIndex.ToArray(),
            Timestamp = Timestamp.ToArray(),
            Period = Period.ToArray(),
            HasCurrentData = HasCurrentData.ToArray(),
            WaveHeader = WaveHeader.ToArray(),
            Waves = Waves.ToArray(),
            RmsData = RmsData.ToArray(),
            CycleData = CycleData.ToArray()
        };
    }

    /// <summary>
    /// An array of BlockIDs
    /// </summary>
    public List<int> BlockID = new();

    /// <summary>
    /// An array of MeterPointIDs
    /// </summary>
    public List<int> MeterPointID = new();

    /// <summary>
    /// An array of SegmentIDs
    /// </summary>
    public List<int> SegmentID = new();

    /// <summary>
    /// An array of MeterIndexes
    /// </summary>
    public List<byte> MeterIndex = new();

    /// <summary>
    /// An array of Timestamps
    /// </summary>
    public List<DateTime> Timestamp = new();

    /// <summary>
    /// An array of Periods
    /// </summary>
    public List<int> Period = new();

    /// <summary>
    /// An array of HasCurrentData
    /// </summary>
    public List<bool> HasCurrentData = new();

    /// <summary>
    /// An array of WaveHeader
    /// </summary>
    public List<byte[]> WaveHeader = new();

    /// <summary>
    /// An array of Waves data (byte[])
    /// </summary>
    public List<byte[]> Waves = new();

    /// <summary>
    /// An array of RmsData
    /// </summary>
    public List<byte[]> RmsData = new();

    /// <summary>
    /// An array of CycleData
    /// </summary>
    public List<byte[]> CycleData = new();
}
