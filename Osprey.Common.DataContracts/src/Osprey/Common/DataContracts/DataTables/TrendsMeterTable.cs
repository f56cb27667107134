/*
 * Holds trend meter records as parallel column arrays that Init allocates through
 * ObjectPool.GetPoolItem, keeping each returned IDisposable handle for Dispose. The hasMinMax
 * argument to Init decides whether the four minimum/maximum columns exist at all; when it is false
 * they stay null, and Trim later detects this from TrendRmsMax. A caller sizes the table up front
 * and then trims it to the rows actually used, which also sets MaxRow. Two shared zero-row
 * instances stand in for a missing table.
 */
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts.DataTables;

[Serializable]
public class TrendsMeterTable : IDisposable
{
    /// Empty tables that we allocate only once to use in place
    /// of a null table that we may see in some cases.
    public static TrendsMeterTable EmptyTenMinuteTable = new(0, true);
    /// <summary>
    /// Both are built with zero rows: the ten-minute table has the min/max columns, while this one
    /// leaves them null. Each is a single instance shared by every reference to it.
    /// </summary>
    public static TrendsMeterTable EmptyNonTenMinTable = new(0, false);

    /// <summary>
    /// Slot i of every column belongs to the same record, and Init and Trim give all allocated
    /// columns the same length.
    /// </summary>
    public int[] TrendID;

    public int[] MeterPointID;

    public int[] SegmentID;

    public byte[] MeterIndex;

    public DateTime[] Timestamp;

    public int[] TrendPeriod;

    /// <summary>
    /// A per-row flag, distinct from the table-wide hasMinMax choice in Init that decides whether
    /// the min/max columns are allocated.
    /// </summary>
    public bool[] HasMinMax;

    public bool[] HasCurrentData;

    public byte[][] TrendRms;

    public byte[][] TrendRmsMin;

    public byte[][] TrendRmsMax;

    /// <summary>
    /// HarmonicsMin and HarmonicsMax, like TrendRmsMin and TrendRmsMax, are null unless Init ran
    /// with hasMinMax true.
    /// </summary>
    public HarmonicsDataTransfer[] HarmonicsMin;

    public HarmonicsDataTransfer[] HarmonicsMax;
    public HarmonicsDataTransfer[] Harmonics;

    // If this is from a Trends recordset it will be the number of rows returned.
    public int MaxRow;

    [NonSerialized]
    [JsonIgnore]
    [XmlIgnore]
    private List<IDisposable> _disposableItems = [];

    /// <summary>
    /// Leaves every column null, so Trim, which reads TrendID.Length, needs the fields set by Init
    /// or a serializer first.
    /// </summary>
    [Obsolete("Do not use - public only for serialization")]
    public TrendsMeterTable()
    {
    }

    public TrendsMeterTable(int numRows, bool hasMinMax)
    {
        Init(numRows, hasMinMax);
    }

    /// <summary>
    /// Trims all the arrays down to the actual number of records pulled
    /// </summary>
    /// <param name="numRows"></param>
    public void Trim(int numRows)
    {
        MaxRow = numRows;

        // no need to trim if the caller passed the same value for numRows that the underlying arrays were initialized
        // to. If Init is called again, then this method will be invoked with the expected number of rows for the records
        // pulled
        if (numRows == TrendID.Length)
        {
            return;
        }
        // The min/max choice is not stored separately, so it is recovered from whether TrendRmsMax
        // was allocated.
        var hasMinMax = TrendRmsMax != null;

        // Each resize keeps the first min(old, new) rows; trimming 1,000 allocated rows to 640
        // keeps rows 0 to 639.
        Array.Resize(ref TrendID, numRows);

        Array.Resize(ref MeterPointID, numRows);

        Array.Resize(ref SegmentID, numRows);

        Array.Resize(ref MeterIndex, numRows);

        Array.Resize(ref Timestamp, numRows);

        Array.Resize(ref TrendPeriod, numRows);

        Array.Resize(ref HasMinMax, numRows);

        Array.Resize(ref HasCurrentData, numRows);

        Array.Resize(ref Harmonics, numRows);
        Array.Resize(ref TrendRms, numRows);
        // This guard matters because Array.Resize on a null reference creates a fresh array.
        // Without it, a table built with hasMinMax false would gain four default-filled min/max
        // columns.
        if (hasMinMax)
        {
            Array.Resize(ref TrendRmsMax, numRows);
            Array.Resize(ref TrendRmsMin, numRows);
            Array.Resize(ref HarmonicsMin, numRows);
            Array.Resize(ref HarmonicsMax, numRows);
        }

    }


    /// <summary>
    /// Clearing the list first means a later Dispose covers only the handles registered by this
    /// call and by subsequent AddDisposableItem calls.
    /// </summary>
    public void Init(int numRows, bool hasMinMax)
    {
        _disposableItems.Clear();
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out TrendID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out MeterPointID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out SegmentID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte>(numRows), ObjectPool.ArrayDestrutor<byte>(), out MeterIndex, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<DateTime>(numRows), ObjectPool.ArrayDestrutor<DateTime>(), out Timestamp, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out TrendPeriod, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<bool>(numRows), ObjectPool.ArrayDestrutor<bool>(), out HasMinMax, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<bool>(numRows), ObjectPool.ArrayDestrutor<bool>(), out HasCurrentData, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<HarmonicsDataTransfer>(numRows), ObjectPool.ArrayDestrutor<HarmonicsDataTransfer>(), out Harmonics, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out TrendRms, numRows));
        // When hasMinMax is false, these four columns are never assigned and keep whatever value
        // they held before, which is null on a freshly constructed table.
        if (hasMinMax)
        {
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out TrendRmsMax, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out TrendRmsMin, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<HarmonicsDataTransfer>(numRows), ObjectPool.ArrayDestrutor<HarmonicsDataTransfer>(), out HarmonicsMin, numRows));
            _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<HarmonicsDataTransfer>(numRows), ObjectPool.ArrayDestrutor<HarmonicsDataTransfer>(), out HarmonicsMax, numRows));
        }
        MaxRow = numRows;
    }

    public void AddDisposableItem(IDisposable item)
    {
        _disposableItems.Add(item);
    }

    /// <summary>
    /// The null check covers a deserialized instance whose [NonSerialized] list was never
    /// initialized. Clearing the list makes a repeated Dispose call do nothing.
    /// </summary>
    public void Dispose()
    {
        if (_disposableItems != null)
        {
            foreach (IDisposable item in _disposableItems)
            {
                item.Dispose();
            }

            _disposableItems.Clear();
        }
    }
}
