/*
 * Holds small-signal meter records as parallel column arrays that Init sizes through
 * ObjectPool.GetPoolItem, keeping each returned IDisposable handle in a private list. A caller
 * builds the table with an expected row count, then calls Trim with the number of rows actually
 * used, so every column and MaxRow agree. Dispose calls Dispose on every recorded handle,
 * including any registered through AddDisposableItem. The static Decode and DecodeHD helpers are
 * independent of table state and unpack a byte buffer into float blocks of four channels by 60
 * rows.
 */
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts.DataTables;

[Serializable]
public class SmallSignalsMeterTable : IDisposable
{
    /// <summary>
    /// Handles returned while allocating the columns, plus any added by AddDisposableItem. The
    /// field is excluded from binary, XML and JSON serialization, so a deserialized copy carries no
    /// handles.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    [JsonIgnore]
    private List<IDisposable> _disposableItems = [];


    /// <summary>
    /// The columns share one row index: slot i of every array belongs to the same record, and Init
    /// and Trim give all of them the same length.
    /// </summary>
    public int[] SmallSignalID;

    public int[] MeterPointID;

    public int[] SegmentID;

    public byte[] MeterIndex;

    public DateTime[] Timestamp;

    public bool[] HasCurrentData;

    public byte[][] HdStartFreq;

    public byte[][] VMag;

    public byte[][] VAng;

    public byte[][] IMag;

    public byte[][] IAng;

    public byte[][] VMagHD;

    public byte[][] VAngHD;

    public byte[][] IMagHD;

    public byte[][] IAngHD;

    /// <summary>
    /// Set to numRows by both Init and Trim, so after a Trim it matches the length of every column.
    /// </summary>
    public int MaxRow;

    /// <summary>
    /// Trims all the arrays down to the actual number of records pulled
    /// </summary>
    /// <param name="numRows"></param>
    public void Trim(int numRows)
    {
        // MaxRow is assigned before the early return, so it is updated even when no resize
        // happens.
        MaxRow = numRows;

        // no need to trim if the caller passed the same value for numRows that the underlying arrays were initialized
        // to. If Init is called again, then this method will be invoked with the expected number of rows for the records
        // pulled
        if (numRows == SmallSignalID.Length)
        {
            return;
        }

        // Array.Resize allocates a new array of numRows elements, copies the first min(old, new)
        // values and replaces the field. For example, 500 allocated rows trimmed to 320 keep rows
        // 0 to 319, and a larger numRows pads with default values.
        Array.Resize(ref SmallSignalID, numRows);
        Array.Resize(ref MeterPointID, numRows);
        Array.Resize(ref SegmentID, numRows);
        Array.Resize(ref MeterIndex, numRows);
        Array.Resize(ref Timestamp, numRows);
        Array.Resize(ref HasCurrentData, numRows);
        Array.Resize(ref HdStartFreq, numRows);
        Array.Resize(ref VMag, numRows);
        Array.Resize(ref VAng, numRows);
        Array.Resize(ref IMag, numRows);
        Array.Resize(ref IAng, numRows);
        Array.Resize(ref VMagHD, numRows);
        Array.Resize(ref VAngHD, numRows);
        Array.Resize(ref IMagHD, numRows);
        Array.Resize(ref IAngHD, numRows);
    }

    /// <summary>
    /// Full blocks have 60 values per row, so the call reads 4 × 60 × 60 = 14,400 floats, or 57,600
    /// bytes.
    /// </summary>
    public static float[][][] Decode(byte[] harmBytes)
    {
        return DecodeBlocks(harmBytes, 60);
    }

    /// <summary>
    /// Six values per row: 4 × 60 × 6 = 1,440 floats, or 5,760 bytes.
    /// </summary>
    public static float[][][] DecodeHD(byte[] harmBytes)
    {
        return DecodeBlocks(harmBytes, 6);
    }

    /// <summary>
    /// Values are read in channel, then row, then value order, each as a 4-byte little-endian
    /// single from BinaryReader.ReadSingle. A buffer that is too short throws EndOfStreamException,
    /// and bytes past the last value are ignored.
    /// </summary>
    private static float[][][] DecodeBlocks(byte[] harmBytes, int valuesPerRow)
    {
        var channels = new float[4][][];
        var reader = new BinaryReader(new MemoryStream(harmBytes));
        for (int channel = 0; channel < channels.Length; channel++)
        {
            // The row count stays at 60 whatever valuesPerRow is; only the row width changes
            // between Decode and DecodeHD.
            channels[channel] = new float[60][];
            for (int row = 0; row < 60; row++)
            {
                channels[channel][row] = new float[valuesPerRow];
                for (int value = 0; value < valuesPerRow; value++)
                {
                    channels[channel][row][value] = reader.ReadSingle();
                }
            }
        }

        return channels;
    }

    /// <summary>
    /// Leaves every column null, so Trim, which reads SmallSignalID.Length, needs the fields set by
    /// Init or a serializer first.
    /// </summary>
    [Obsolete("Do not use - public only for serialization")]
    public SmallSignalsMeterTable()
    {
    }

    public SmallSignalsMeterTable(int numRows)
    {
        Init(numRows);
    }


    /// <summary>
    /// Clearing the list first means a later Dispose covers only the handles registered by this
    /// call and by subsequent AddDisposableItem calls. Each out argument receives the column array
    /// that goes with the handle added to the list.
    /// </summary>
    public void Init(int numRows)
    {
        _disposableItems.Clear();
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out SmallSignalID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out MeterPointID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out SegmentID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte>(numRows), ObjectPool.ArrayDestrutor<byte>(), out MeterIndex, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<DateTime>(numRows), ObjectPool.ArrayDestrutor<DateTime>(), out Timestamp, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<bool>(numRows), ObjectPool.ArrayDestrutor<bool>(), out HasCurrentData, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out HdStartFreq, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VMag, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VAng, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out IMag, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out IAng, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VMagHD, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out VAngHD, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out IMagHD, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out IAngHD, numRows));
        MaxRow = numRows;
    }

    public void AddDisposableItem(IDisposable item)
    {
        _disposableItems.Add(item);
    }

    /// <summary>
    /// A [NonSerialized] field is left null when a formatter rebuilds the object without running
    /// constructors, and the null check covers that case. Clearing the list afterwards makes a
    /// second Dispose call do nothing.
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
