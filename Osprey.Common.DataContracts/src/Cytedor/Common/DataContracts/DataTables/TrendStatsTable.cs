/*
 * Stores trend statistic rows column by column: parallel arrays indexed by row hold the IDs, meter
 * point, timestamp, period and a compressed statistics blob. Init takes every column array from
 * ObjectPool and records the returned handles, which Dispose later disposes. Trim then resizes the
 * columns to the rows actually used. Statistics objects are kept as zlib-compressed UTF-8 JSON,
 * written by SetStats and read back by either GetStats.
 */
using GSF;
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Text;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts.DataTables
{
    [Serializable]
    public class TrendStatsTable : IDisposable
    {
        /// <summary>
        /// All columns share one row index, so row i is TrendStatsID[i], MeterPointID[i],
        /// Timestamp[i], TrendPeriod[i] and Stats[i].
        /// </summary>
        public int[] TrendStatsID;
        public int[] MeterPointID;
        public DateTime[] Timestamp;
        public int[] TrendPeriod;
        public byte[][] Stats;

        /// <summary>
        /// Row count in use; Init and Trim both set it to their numRows argument.
        /// </summary>
        public int MaxRow;

        /// <summary>
        /// Holds the pooled column handles and any items passed to AddDisposableItem; it is not
        /// serialized.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        [XmlIgnore]
        private List<IDisposable> _disposableItems = new List<IDisposable>();

        /// <summary>
        /// Blank Constructor for serialization/deserialization only!
        /// </summary>
        [Obsolete("Do not use - public only for serialization")]
        public TrendStatsTable()
        {

        }

        public TrendStatsTable(int numRows)
        {
            Init(numRows);
        }

        /// <summary>
        /// MaxRow is set even when no resize happens, and only TrendStatsID's length is checked.
        /// Array.Resize drops rows beyond numRows or pads new rows with default values; for
        /// example, 10 rows trimmed to 4 keeps rows 0 to 3.
        /// </summary>
        public void Trim(int numRows)
        {
            MaxRow = numRows;
            if (numRows == TrendStatsID.Length) return;

            Array.Resize(ref TrendStatsID, numRows);
            Array.Resize(ref MeterPointID, numRows);
            Array.Resize(ref Timestamp, numRows);
            Array.Resize(ref TrendPeriod, numRows);

            Array.Resize(ref Stats, numRows);
        }

        public void Init(int numRows)
        {
            // Empties the handle list before the five column arrays, each sized numRows, are
            // requested.
            _disposableItems.Clear();
            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem<int[]>(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out TrendStatsID, numRows));
            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem<int[]>(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out MeterPointID, numRows));
            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem<int[]>(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(), out TrendPeriod, numRows));
            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem<DateTime[]>(ObjectPool.ArrayConstructor<DateTime>(numRows), ObjectPool.ArrayDestrutor<DateTime>(), out Timestamp, numRows));
            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem<byte[][]>(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(), out Stats, numRows));

            MaxRow = numRows;
        }

        public void AddDisposableItem(IDisposable item)
        {
            _disposableItems.Add(item);
        }

        /// <summary>
        /// Disposes every tracked item, then empties the list so that a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_disposableItems != null)
            {
                foreach (IDisposable disposableItem in _disposableItems)
                {
                    disposableItem.Dispose();
                }

                _disposableItems.Clear();
            }
        }

        /// <summary>
        /// The statistics object becomes JSON text, then UTF-8 bytes, then a zlib-compressed blob
        /// stored at row index.
        /// </summary>
        public void SetStats(int index, TrendStatistics trendStats)
        {
            string text = System.Text.Json.JsonSerializer.Serialize(trendStats);
            byte[] compressed = ZlibStream.CompressBuffer(Encoding.UTF8.GetBytes(text), CompressionLevel.Optimal);

            Stats[index] = compressed;
        }

        public TrendStatistics GetStats(int index)
        {
            if (Stats[index] is null) return null;

            byte[] uncompressed = ZlibStream.UncompressBuffer(Stats[index]);
            string text = Encoding.UTF8.GetString(uncompressed);

            return System.Text.Json.JsonSerializer.Deserialize<TrendStatistics>(text);
        }

        /// <summary>
        /// Reverses SetStats for a blob taken straight from a Stats cell; a null blob gives null.
        /// </summary>
        public static TrendStatistics GetStats(byte[] compressed)
        {
            if (compressed is null) return null;

            byte[] uncompressed = ZlibStream.UncompressBuffer(compressed);
            string text = Encoding.UTF8.GetString(uncompressed);

            return System.Text.Json.JsonSerializer.Deserialize<TrendStatistics>(text);
        }
    }
}
