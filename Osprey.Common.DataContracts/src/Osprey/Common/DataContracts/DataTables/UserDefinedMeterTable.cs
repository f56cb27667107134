using System.Text.Json.Serialization;
using System.Xml.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts.DataTables;

/// <summary>
/// Column-oriented user-defined records (a type id and its JSON payload): index i across all arrays is row i.
/// The arrays are taken from the object pool and returned through Dispose.
/// </summary>
[Serializable]
public class UserDefinedMeterTable : IDisposable
{
    /// <summary>
    /// Excluded from every serializer, so a deserialized table holds no pool items and owns nothing
    /// it must return.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    [JsonIgnore]
    private List<IDisposable> _disposableItems = [];

    public int[] UserDefinedID;

    public int[] MeterPointID;

    public int[] SegmentID;

    public byte[] MeterIndex;

    public DateTime[] Timestamp;

    public bool[] HasCurrentData;

    public int[] UserDefinedTypeID;

    public string[] UserDefinedJson;

    /// <summary>
    /// Number of rows filled.
    /// </summary>
    public int MaxRow;

    [Obsolete("Do not use - public only for serialization")]
    public UserDefinedMeterTable()
    {
    }

    public UserDefinedMeterTable(int numRows)
    {
        // Each pool item added here returns its array to the pool on Dispose, so the arrays must
        // not be used after Dispose.
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out UserDefinedID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out MeterPointID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out SegmentID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte>(numRows), ObjectPool.ArrayDestrutor<byte>(), out MeterIndex, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<DateTime>(numRows), ObjectPool.ArrayDestrutor<DateTime>(), out Timestamp, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<bool>(numRows), ObjectPool.ArrayDestrutor<bool>(), out HasCurrentData, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out UserDefinedTypeID, numRows));
        _disposableItems.Add(ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<string>(numRows), ObjectPool.ArrayDestrutor<string>(), out UserDefinedJson, numRows));
        // All numRows rows count as filled from the start.
        MaxRow = numRows;
    }

    public void Dispose()
    {
        // Null when the instance was made by a deserializer that skips field initializers.
        if (_disposableItems != null)
        {
            foreach (var item in _disposableItems)
            {
                item.Dispose();
            }

            // Cleared so that a second Dispose does not return the same arrays to the pool again.
            _disposableItems.Clear();
        }
    }
}
