/*
 * Holds a table of frequency band meter rows as parallel column arrays, where the same index in
 * every array describes one row. Init fills each column through ObjectPool.GetPoolItem and keeps
 * each returned pool item, cast to IDisposable, in a private list. Dispose releases everything in
 * that list, including anything added through AddDisposableItem. Trim resizes every column
 * together and records the new height in MaxRow.
 */
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts.DataTables
{
    [Serializable]
    public class FreqBandsMeterTable : IDisposable
    {
        // justification for supress warning - cannot change without breaking serialisation
#pragma warning disable S1104 // Fields should not have public accessibility
        public int[] FreqBandID;
        public int[] MeterPointID;
        public int[] SegmentID;
        public Byte[] MeterIndex;
        public DateTime[] Timestamp;
        public int[] TrendPeriod;
        public bool[] HasMinMax;
        public bool[] HasCurrentData;
        public double[] Period;

        /// <summary>
        /// One entry per row, at the same index as the scalar columns above.
        /// </summary>
        public HarmonicsDataTransfer[] FreqBands;
        public HarmonicsDataTransfer[] FreqBandsMinMax;
        /// <summary>
        /// Row count as last set by Init or Trim.
        /// </summary>
        public int MaxRow;

#pragma warning restore S1104 // Fields should not have public accessibility

        /// <summary>
        /// Intent of private type serialization
        /// </summary>
        [NonSerialized, JsonIgnore, XmlIgnore]
        private List<IDisposable> _disposableItems = new List<IDisposable>();

        /// <summary>
        /// Leaves every column null, so Init must run before Trim or any row access.
        /// </summary>
        [Obsolete("Do not use - public only for serialization")]
        public FreqBandsMeterTable()
        {
        }

        public FreqBandsMeterTable(int numRows)
        {
            // Delegates to Init, so every column starts with exactly numRows entries.
            Init(numRows);
        }

        /// <summary>
        /// Trim the height of the table
        /// </summary>
        /// <param name="numRows"></param>
        public void Trim(int numRows)
        {
            // Set before the early return, so MaxRow matches numRows even when no resize happens.
            MaxRow = numRows;

            // FreqBandID stands in for every column because Init gives all of them the same
            // length.
            if (numRows == FreqBandID.Length)
            {
                return;
            }

            // Array.Resize copies into a new array, so Trim(40) on a 100-row table keeps rows 0 to
            // 39, and growing pads with default values.
            Array.Resize(ref FreqBandID, numRows);
            Array.Resize(ref MeterPointID, numRows);
            Array.Resize(ref SegmentID, numRows);
            Array.Resize(ref MeterIndex, numRows);
            Array.Resize(ref Timestamp, numRows);
            Array.Resize(ref TrendPeriod, numRows);
            Array.Resize(ref HasMinMax, numRows);
            Array.Resize(ref HasCurrentData, numRows);
            Array.Resize(ref Period, numRows);
            Array.Resize(ref FreqBands, numRows);
            Array.Resize(ref FreqBandsMinMax, numRows);
        }

        public void Init(int numRows)
        {
            // Cleared so the list holds only the pool items obtained below.
            _disposableItems.Clear();

            // The pool hands back the array through the out field and returns the item that is
            // disposed later.
            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<int>(numRows),
                ObjectPool.ArrayDestrutor<int>(),
                out FreqBandID,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<int>(numRows),
                ObjectPool.ArrayDestrutor<int>(),
                out MeterPointID,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<int>(numRows),
                ObjectPool.ArrayDestrutor<int>(),
                out SegmentID,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<Byte>(numRows),
                ObjectPool.ArrayDestrutor<Byte>(),
                out MeterIndex,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<DateTime>(numRows),
                ObjectPool.ArrayDestrutor<DateTime>(),
                out Timestamp,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<int>(numRows),
                ObjectPool.ArrayDestrutor<int>(),
                out TrendPeriod,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<bool>(numRows),
                ObjectPool.ArrayDestrutor<bool>(),
                out HasMinMax,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<bool>(numRows),
                ObjectPool.ArrayDestrutor<bool>(),
                out HasCurrentData,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<double>(numRows),
                ObjectPool.ArrayDestrutor<double>(),
                out Period,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<HarmonicsDataTransfer>(numRows),
                ObjectPool.ArrayDestrutor<HarmonicsDataTransfer>(),
                out FreqBands,
                numRows));

            _disposableItems.Add((IDisposable)ObjectPool.GetPoolItem(
                ObjectPool.ArrayConstructor<HarmonicsDataTransfer>(numRows),
                ObjectPool.ArrayDestrutor<HarmonicsDataTransfer>(),
                out FreqBandsMinMax,
                numRows));

            MaxRow = numRows;
        }

        /// <summary>
        /// The item is disposed together with the table's pooled arrays.
        /// </summary>
        public void AddDisposableItem(IDisposable item)
        {
            _disposableItems.Add(item);
        }

        public void Dispose()
        {
            // A serializer that skips constructors leaves this NonSerialized field null, and the
            // check prevents a NullReferenceException in that case.
            if (_disposableItems != null)
            {
                foreach (var item in _disposableItems)
                    item.Dispose();

                // Clearing means a second Dispose call does not dispose the same items again.
                _disposableItems.Clear();
            }
        }
    }
}
