/*
 * Holds an arbitrary table column by column. Each entry of Columns is one column's cells as
 * objects, and ColumnLookup maps a column name to its position, so a cell is
 * Columns[ColumnLookup[name]][row]. GetCellValue reads strictly and throws on unknown names. The
 * typed GetCellValueSafe overloads all end in the List<object> converter, which turns absent,
 * short, null or NaN cells into null or zero. Measurement accessors build names through
 * Constants.PQFields.GetFieldName and read through the safe path, and the Derive methods combine P
 * and Q values. Row-editing methods rely on _numRows matching the column lengths, which
 * FixupColumns restores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Globalization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// A simple structure to contain arbitrary tables of data
    /// </summary>
    [Serializable]
    public class TableData
    {
        /// <summary>
        /// Row counter kept by AddRow, DeleteLastRow, DeleteRow and FixupColumns, and read by
        /// GetRowIndex and AddRow(string, object). It changes only through those methods, so after
        /// Columns is filled directly it stays stale until FixupColumns sets it from the column
        /// lengths.
        /// </summary>
        internal int _numRows;

        /// <summary>
        ///  A lookup to match column names to columns
        /// </summary>
        public Dictionary<string, int> ColumnLookup = new Dictionary<string, int>();

        /// <summary>
        /// Dynamic list must not restrict to .NET types to allow serialisation. Also allows us to use compression
        /// </summary>
        public List<List<object>> Columns = new List<List<object>>();

        /// <summary>
        /// Convenience function that gets a row value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="rowNum"></param>
        /// <returns></returns>
        public object GetCellValue(string fieldName, int rowNum)
        {
            // Strict lookup: an unknown name throws KeyNotFoundException from the dictionary, and
            // a row past the end of the column throws ArgumentOutOfRangeException. The raw stored
            // object is returned with no conversion.
            return Columns[ColumnLookup[fieldName]][rowNum];
        }

        /// <summary>
        /// Convenience function that gets a row value but ignores spelling etc errors in field name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="rowNum"></param>
        /// <param name="fieldType"></param>
        public object GetCellValueSafe(string fieldName, int rowNum, Type fieldType)
        {
            // A misspelt or absent name makes GetColumn return null, which the converter treats as
            // a missing cell and turns into null or the type's zero value.
            return GetCellValueSafe(GetColumn(fieldName), rowNum, fieldType);
        }

        /// <summary>
        /// Convenience function that gets a row value but ignores spelling etc errors in field name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="rowNum"></param>
        public object GetCellValueSafe(string fieldName, int rowNum)
        {
            var col = GetColumn(fieldName);
            // A missing column and a row at or past the column's length both read as null. A
            // negative row is not checked and throws from the list indexer.
            if (col == null || rowNum >= col.Count) return null;
            return col[rowNum];
        }

        /// <summary>
        /// Generic version
        /// </summary>
        public T GetCellValue<T>(string fieldName, int rowNum)
        {
            // The name must exist; an unknown name throws KeyNotFoundException.
            var col = Columns[ColumnLookup[fieldName]];
            // A column with no entries reads as default(T) while NumRows, which is column 0's
            // length, is positive. If the table is empty the call throws IndexOutOfRangeException
            // naming the field.
            if (col.Count == 0)
            {
                if (NumRows > 0)
                    return default(T);
                else
                    throw new IndexOutOfRangeException("Index out of range on " + fieldName);
            }
            var val = col[rowNum];
            // Null stored values give default(T), and values already of type T are unboxed
            // directly. Anything else goes through Convert.ChangeType with invariant culture, e.g.
            // a stored double 50.0 read as int gives 50.
            if (val == null) return default(T);
            if (val is T) return (T)val;
            return (T)Convert.ChangeType(val, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Generic version
        /// </summary>
        public T GetCellValueSafe<T>(string fieldName, int rowNum)
        {
            // Follows the same rules as the object overload, with the converter's result cast to
            // T. For a nullable T, a missing cell yields null rather than zero.
            return (T)GetCellValueSafe(GetColumn(fieldName), rowNum, typeof(T));
        }
        /// <summary>
        /// Generic version
        /// </summary>
        public T GetCellValueSafe<T>(int colIndex, int rowNum)
        {
            // Addresses the column by position, so an index outside Columns throws
            // ArgumentOutOfRangeException instead of reading as missing.
            return GetCellValueSafe<T>(Columns[colIndex],rowNum);
        }


        /// <summary>
        /// Central converter for every typed safe read. A Nullable&lt;T&gt; request is unwrapped so
        /// that conversion targets the underlying type. Whether the request was nullable then
        /// decides what a missing value becomes.
        /// </summary>
        public object GetCellValueSafe(List<object> col, int rowNum, Type colType)
        {
            var nonNullableColType = Nullable.GetUnderlyingType(colType);
            if (nonNullableColType != null) colType = nonNullableColType;


            // A null column or a row past its end is treated as a stored null.
            var val = (col == null || rowNum >= col.Count) ? null : col[rowNum];
            // NaN float and double cells count as missing just like null. A stored NaN read as
            // double? gives null, and read as double gives 0.0.
            if (val == null || ((val is float?) && float.IsNaN((float)val)) || ((val is double?) && Double.IsNaN((double)val)))
            {
                // Only a plain value type gets a zero instance from Activator.CreateInstance, such
                // as 0, false or a zero enum. Nullable and reference requests get null.
                if (colType.IsValueType && nonNullableColType == null)
                    return Activator.CreateInstance(colType);
                else
                    return null;
            }

            var valType = val.GetType();
            // Conversion runs in this order. A value of the same type is returned unchanged. An
            // enum target is built with Enum.ToObject from the stored number, so a stored byte 2
            // becomes the member with value 2. Any IConvertible is converted with invariant
            // culture: a stored long 5 read as double gives 5.0, and a non-numeric string read as
            // int throws FormatException. Only after these is plain assignability tried.
            if (colType == valType)
                return val;
            else if (colType.IsEnum)
                return Enum.ToObject(colType, val);
            else if (val is IConvertible)
                return Convert.ChangeType(val, colType, CultureInfo.InvariantCulture);
            else
            {
                // A non-convertible value passes only if the target type is assignable from the
                // stored type, such as a base class or an interface. Otherwise a general Exception
                // names both types.
                if (colType.IsAssignableFrom(valType))
                    return val;
                else
                    throw new Exception(String.Format("Cannot change type {0} to {1}", valType, colType));
            }
        }

        /// <summary>
        /// Generic version
        /// </summary>
        public T GetCellValueSafe<T>(List<object> col, int rowNum)
        {
            // Casting the object result to T unboxes a value type; for T = int? a null result
            // stays null.
            return (T)GetCellValueSafe(col, rowNum, typeof(T));
        }


        /// <summary>
        /// This should only be for strings
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="rowNum"></param>
        /// <returns></returns>
        public bool CellValueIsNull(string fieldName, int rowNum)
        {
            var col = GetColumn(fieldName);
            // Unlike the typed safe readers, this check counts a NaN cell as not null. Only a
            // missing column, a row past the column's end or a stored null return true.
            if (col == null || rowNum >= col.Count) return true;
            return col[rowNum] == null;
        }


        /// <summary>
        /// Returns a column with fieldname if it exists. Else returns null.
        /// </summary>
        /// <returns></returns>
        public List<object> GetColumn(string fieldname)
        {
            // Unknown names return null instead of throwing, which is what lets the safe readers
            // and HasColumn tolerate absent fields.
            if (ColumnLookup.TryGetValue(fieldname, out var index))
                return Columns[index];

            return null;
        }

        /// <summary>
        /// Returns whether the table data has a particular column
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool HasColumn(string fieldName)
        {
            return GetColumn(fieldName) != null;
        }


        public int NumRows
        {
            get
            {
                // Without columns the table has zero rows, even if _numRows was incremented.
                // Otherwise the count is taken from column 0 alone, on the assumption that all
                // columns share its length.
                if(Columns == null || Columns.Count <= 0)
                    return 0;

                return Columns[0].Count;
            }
        }

        public void AddRow()
        {
            // Every column grows by one null cell so that columns stay the same length; with no
            // columns only the counter moves.
            foreach (var col in Columns)
                col.Add(null);
            _numRows++;
        }

        /// <summary>
        /// If the column (expected to be a string) does not contain a column with the given value, add a row and set the column to the value.
        /// Otherwise it will return the value found in the first row having the specified value
        /// </summary>
        /// <param name="columnName">The column to check. This should contain string values</param>
        /// <param name="value">The value to check against</param>
        /// <returns>The index of the added row, or -1 if the column did not contain a row that contained the specified value</returns>
        public int AddRow(string columnName, object value)
        {
            // Works as find-or-add: an existing row holding the value is returned as is, so
            // repeated calls with the same key never create duplicate rows.
            int index = GetRowIndex(columnName, value);
            if (index < 0)
            {
                AddRow();
                // The new row's index is _numRows - 1, which matches the columns only while
                // _numRows equals their length. For example, with 3 rows and no match, AddRow
                // makes 4 rows and the value lands in row 3, which is returned.
                Columns[ColumnLookup[columnName]][_numRows - 1] = value;
                return _numRows - 1;
            }
            return index;
        }

        /// <summary>
        /// Return the index of a row matching the value in the given column
        /// </summary>
        /// <param name="columnName">The column to check. This should contain string values</param>
        /// <param name="value">The value to check for</param>
        /// <returns>The index of the added row, or -1 if none exists containing the specified value</returns>
        public int GetRowIndex(string columnName, object value)
        {
            // An unknown column name throws KeyNotFoundException.
            int colIndex = ColumnLookup[columnName];
            for (int i = 0; i < _numRows; ++i)
            {
                // Comparison uses the stored object's Equals, so types must match: a stored boxed
                // int 5 does not equal a long 5. A null cell within the first _numRows rows throws
                // NullReferenceException, so the scanned column needs a value in every row.
                if (Columns[colIndex][i].Equals(value))
                    return i;
            }
            return -1;
        }

        public void DeleteLastRow()
        {
            // An empty table is left untouched.
            if (_numRows > 0)
            {
                foreach (var col in Columns)
                    col.RemoveAt(_numRows - 1);
                _numRows--;
            }
        }

        public void DeleteRow(int rowIndex)
        {
            // Indices at or past _numRows are ignored; a negative index is not caught and throws
            // from RemoveAt.
            if (_numRows > rowIndex)
            {
                // Removing the same index from every column keeps rows aligned, and later rows
                // shift up by one.
                foreach (var col in Columns)
                    col.RemoveAt(rowIndex);
                _numRows--;
            }
        }

        /// <summary>
        /// Returns a single row
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public object[] GetRow(int rowIndex)
        {
            // The array has one slot per column. A column with no entries leaves its slot null,
            // while any other column shorter than rowIndex + 1 throws.
            var retval = new object[Columns.Count];
            for(int i = 0; i < Columns.Count; ++i)
            {
                if(Columns[i].Count>0)
                    retval[i] = Columns[i][rowIndex];
            }
            return retval;
        }

        public void AddRows(int noRows)
        {
            // Zero or negative counts add nothing.
            for (int i = 0; i < noRows; ++i)
                AddRow();
        }

        public void FixupColumns()
        {
            // Pads every column with nulls to the length of the longest column and sets _numRows
            // to that length, starting from column 0's length.
            _numRows = NumRows;
            if (Columns != null)
            {
                foreach (var col in Columns)
                {
                    // When a longer column appears, the target grows, column 0 is padded to it and
                    // the method restarts. On the rerun NumRows reflects the longer length and
                    // columns already visited get padded too. Example: lengths 2, 5, 3 start at 2;
                    // column 1 has 5, so column 0 grows to 5, and the rerun pads column 2 to 5,
                    // leaving all three at 5.
                    if (col.Count > _numRows)
                    {
                        _numRows = col.Count;
                        var col0 = Columns[0];
                        for (int i = col0.Count; i < _numRows; ++i)
                            col0.Add(null);
                        FixupColumns();
                        return;
                    }
                    else
                    {
                        // Shorter columns get null cells appended up to the current target.
                        for(int i = col.Count;i < _numRows; ++i)
                            col.Add(null);
                    }
                }
            }
        }

        public DateTime Timestamp(int row=0)
        {
            // The stored Int64 is multiplied by 10 to become DateTime ticks of 100 ns, so the
            // column holds microseconds counted from DateTime.MinValue in UTC. For example, a
            // stored 1,000,000 gives 10,000,000 ticks, one second after DateTime.MinValue. This
            // uses the strict reader, so a missing Timestamp column throws.
            return new DateTime(this.GetCellValue<Int64>("Timestamp", row) * 10, DateTimeKind.Utc);
        }

        public DateTime StartTime(int row=0)
        {
            // Reads the same Timestamp column with the same scaling as Timestamp.
            return new DateTime(this.GetCellValue<Int64>("Timestamp", row) * 10, DateTimeKind.Utc);
        }

        public int StartPreStoreTime(int row=0)
        {
            // Safe read, so a missing column or cell gives 0.
            return this.GetCellValueSafe<int>(Constants.PQFields.StartPreStoreTime, row);
        }

        public int StartPostStoreTime(int row=0)
        {
            return this.GetCellValueSafe<int>(Constants.PQFields.StartPostStoreTime, row);
        }

        public int StopPreStoreTime(int row=0)
        {
            return this.GetCellValueSafe<int>(Constants.PQFields.StopPreStoreTime, row);
        }

        public int StopPostStoreTime(int row=0)
        {
            return this.GetCellValueSafe<int>(Constants.PQFields.StopPostStoreTime, row);
        }

        public int Period(int row=0)
        {
            // Strict read, so a missing Period column throws, unlike the neighbouring safe
            // accessors.
            return this.GetCellValue<int>("Period", row);
        }
  
        public T CrestFactor<T>(int channel, int row=0, bool? isMax = null)
        {
            // The column name comes from Constants.PQFields.GetFieldName with the base name, the
            // channel and the optional isMax flag. The per-channel accessors that follow use the
            // same pattern, and a name with no matching column reads as default(T).
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("Crest", channel, isMax), row);
        }

        public T VPosMag<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VPosMag", channel), row);
        }

        public T Flicker<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("Flicker", channel), row);
        }

        public T FlickerLT<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("FlickerLT", channel), row);
        }

        public T VRms<T>(int channel, int row=0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VRms", channel, isMax), row);
        }

        public T VRmsUnderdeviation<T>(int channel, int row=0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VRmsUnderdeviation", channel, isMax), row);
        }

        public T VRmsOverdeviation<T>(int channel, int row = 0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VRmsOverdeviation", channel, isMax), row);
        }

        public T IRms<T>(int channel, int row=0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("IRms",channel, isMax), row);
        }

        public T VTHD<T>(int channel, int row=0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VTHD",channel, isMax), row);
        }

        public T ITHD<T>(int channel, int row=0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("ITHD",channel, isMax), row);
        }

        /// <summary>
        /// I TDD or ITDD
        /// </summary>
        public T ITDD<T>(int channel, int row = 0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("ITDD", channel, isMax), row);
        }

        public T KFactor<T>(int channel, int row=0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("KFactor",channel, isMax), row);
        }

        public T P<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("P",channel), row);
        }

        public T Q<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("Q",channel), row);
        }

        public T S<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("S",channel), row);
        }

        public T PowerAngle<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("PowerAngle",channel), row);
        }

        public double? PowerFactor(int channel, int row = 0)
        {
            // Reading the angle as double? keeps a missing angle distinct from 0 degrees, so
            // CalcPF can return null instead of cos(0) = 1.
            var paF = PowerAngle<double?>(channel, row);
            return CalcPF(paF);
        }

        private double? CalcPF(double? powerAngle)
        {
            if (powerAngle == null) return null;
            // The angle is taken in degrees and converted to radians. For example, 60 degrees
            // gives cos(pi/3) = 0.5 and 180 degrees gives -1.
            return Math.Cos(Math.PI / 180.0 * powerAngle.Value);
        }


        public T PTotal<T>(int row = 0)
        {
            // Totals use fixed column names with no channel.
            return this.GetCellValueSafe<T>("PTotal", row);
        }

        public T QTotal<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("QTotal", row);
        }

        public T STotal<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("STotal", row);
        }

        public T PowerAngleTotal<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("PowerAngleTotal", row);
        }

        public double? PowerFactorTotal(int row = 0)
        {
            var paT = PowerAngleTotal<double?>(row);
            return CalcPF(paT);
        }

        public T PFundam<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("PFundam", channel), row);
        }

        public T QFundam<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("QFundam", channel), row);
        }

        public T SFundam<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("SFundam", channel), row);
        }

        public T FundamPowerAngle<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("FundamPowerAngle", channel), row);
        }

        public double? FundamPowerFactor(int channel, int row = 0)
        {
            var paF = FundamPowerAngle<double?>(channel, row); 
            return CalcPF(paF);
        }

        public T PFundamTotal<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("PFundamTotal", row);
        }

        public T QFundamTotal<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("QFundamTotal", row);
        }

        public T SFundamTotal<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("SFundamTotal", row);
        }

        public T FundamPowerAngleTotal<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("FundamPowerAngleTotal", row);
        }

        public double? FundamPowerFactorTotal(int row = 0)
        {
            var pfT = FundamPowerAngleTotal<double?>(row);
            return CalcPF(pfT);
        }
 
        public T VFundamMag<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VFundamMag",channel), row);
        }

        public T VFundamAng<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VFundamAng",channel), row);
        }

        public T IFundamMag<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("IFundamMag",channel), row);
        }

        public T IFundamAng<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("IFundamAng",channel), row);
        }

        public T VPercentageDeclared<T>(int channel, int row=0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VPercentageDeclared",channel), row);
        }

        public T VUnbalance<T>(int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(Constants.PQFields.GetFieldName("VUnbalance", isMax), row);
        }
        
        public T IUnbalance<T>(int row = 0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("IUnbalance", isMax), row);
        }

        public T Frequency<T>(int row = 0, bool? isMax = null)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("Frequency", isMax), row);
        }

        public T VPosMag<T>(int row = 0)
        {
            // This overload takes no channel and reads the unindexed VPosMag column, while the
            // channel overload builds a per-channel name.
            return this.GetCellValueSafe<T>("VPosMag", row);
        }

        public T VPosAng<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("VPosAng", row);
        }


        public T VNegMag<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("VNegMag", row);
        }


        public T VNegAng<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("VNegAng", row);
        }

        public T VZeroMag<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("VZeroMag", row);
        }

        public T VZeroAng<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("VZeroAng", row);
        }

        public T IPosMag<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("IPosMag", row);
        }

        public T IPosAng<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("IPosAng", row);
        }


        public T INegMag<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("INegMag", row);
        }


        public T INegAng<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("INegAng", row);
        }

        public T IZeroMag<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("IZeroMag", row);
        }

        public T IZeroAng<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("IZeroAng", row);
        }

        public T CurrentState<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("CurrentState", row);
        }

        public T PreviousState<T>(int row = 0)
        {
            return this.GetCellValueSafe<T>("PreviousState", row);
        }

        public long Duration(int row = 0)
        {
            // A missing duration reads as 0.
            return this.GetCellValueSafe<long>("Duration", row);
        }

        public T Minimum<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("Minimum", channel), row);
        }

        public T Maximum<T>(int channel, int row = 0)
        {
            return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("Maximum", channel), row);
        }

        public T Threshold<T>(int? channel, int row = 0)
        {
            // A null channel selects the unindexed Threshold column.
            if(channel.HasValue)
                return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("Threshold", channel.Value), row);
            else
                return this.GetCellValueSafe<T>("Threshold", row);
        }

        public bool? IsUpperLimitExceeded(int? channel, int row = 0)
        {
            if (channel.HasValue)
            {
                // The value is read as byte? so that a missing cell stays null, and any nonzero
                // byte means true. Stored values are converted to byte first, so a value outside 0
                // to 255 throws OverflowException.
                var val = this.GetCellValueSafe<byte?>(Constants.PQFields.GetFieldName(Constants.PQFields.IsUpperLimitExceeded, channel.Value), row);
                if (val == null)
                    return null;
                else
                    return val.Value !=0;
            }
            else
            {
                var val = this.GetCellValueSafe<byte?>(Constants.PQFields.IsUpperLimitExceeded, row);
                if (val == null)
                    return null;
                else
                    return val.Value !=0;
            }
        }

        public T TransferFunctionOnEntry<T>(int? channel, int row = 0)
        {
            if (channel.HasValue)
                return this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName("TransferFunctionOnEntry", channel.Value), row);
            else
                return this.GetCellValueSafe<T>("TransferFunctionOnEntry", row);
        }

        public bool HasCurrentData(int row=0)
        {            
            // The && stops before indexing when IRms_0 is absent. If the column exists, a row past
            // its end throws ArgumentOutOfRangeException.
            return ColumnLookup.ContainsKey("IRms_0") && Columns[ColumnLookup["IRms_0"]][row] != null;
        }

        public T[] GetFieldArray<T>(string fieldBase, int row)
        {
            // The array always has four entries, for channels 0 to 3, and a channel without a
            // column gets default(T).
            var arr = new T[4];
            for (int c = 0; c < 4; ++c)
                arr[c] = this.GetCellValueSafe<T>(Constants.PQFields.GetFieldName(fieldBase, c), row);
            return arr;
        }

        #region Per phase

        /// <summary>
        /// Calculates angle from uV (for backward compatibility support) - omits _sum calculations.Convert to degrees from uV.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public float DerivePowerAngle(int index)
        {
            // Reads row 0 only, and missing P or Q read as 0. Atan2 keeps the quadrant: Q = 1 and
            // P = -1 give 135 degrees, while P = Q = 0 gives 0.
            var q = Q<float>(index);
            var p = P<float>(index);
            return (float)(Math.Atan2(q, p) * 180.0 / Math.PI);
        }

        public float DeriveSFundam(int index)
        {
            var q = QFundam<float>(index);
            var p = PFundam<float>(index);
            // Gives the magnitude of the P and Q pair from row 0; for example, P = 3 and Q = 4
            // give 5.
            return (float)Math.Sqrt(Math.Pow(q, 2) + Math.Pow(p, 2));
        }

        public float DeriveS(int index)
        {
            var q = Q<float>(index);
            var p = P<float>(index);
            return (float)Math.Sqrt(Math.Pow(q, 2) + Math.Pow(p, 2));
        }
        #endregion

        #region Totals

        public float DerivePFundamTotal()
        {
            // Sums channels 0 to 2 of row 0; channel 3 is not included.
            var pTot = PFundam<float>(0) + PFundam<float>(1) + PFundam<float>(2);
            return pTot;
        }

        public float DeriveQFundamTotal()
        {
            var qTot = QFundam<float>(0) + QFundam<float>(1) + QFundam<float>(2);
            return qTot;
        }

        public float DeriveQTotal()
        {
            var qTot = Q<float>(0) + Q<float>(1) + Q<float>(2);
            return qTot;
        }

        public float DeriveSFundamTotal()
        {
            var qTot = DeriveQFundamTotal();
            var pTot = DerivePFundamTotal();
            // The apparent total is the magnitude of the summed P and Q, not the sum of the
            // per-channel S values. For example, channels with (P, Q) of (3, 4) and (3, -4) give
            // 6, whereas their individual S values sum to 10.
            var sTot = (float)Math.Sqrt(Math.Pow(qTot, 2) + Math.Pow(pTot, 2));
            return sTot;
        }

        public float DeriveSTotal()
        {
            var qTot = DeriveQTotal();
            var pTot = DerivePTotal();
            var sTot = (float)Math.Sqrt(Math.Pow(qTot, 2) + Math.Pow(pTot, 2));
            return sTot;
        }

        public float DerivePTotal()
        {
            var pTot = P<float>(0) + P<float>(1) + P<float>(2);
            return pTot;
        }

        /// <summary>
        /// Calculates angle from uV (for backward compatibility support) - omits _sum calculations. Convert to degrees from uV.
        /// </summary>
        /// <returns></returns>
        public float DerivePowerAngleTotal()
        {
            var qTot = DeriveQTotal();
            var pTot = DerivePTotal();
            // Gives the angle of the summed vector in degrees, in the same way as
            // DerivePowerAngle.
            var pAngTot = (float)(Math.Atan2(qTot, pTot) * 180.0 / Math.PI);
            return pAngTot;
        }

        public float DerivePowerFactor(int index)
        {
            var sf = S<float>(index);
            // Uses the stored S column rather than DeriveS. A zero or missing S returns 0 instead
            // of dividing; otherwise, for example, P = 80 and S = 100 give 0.8.
            if (sf == 0) return 0f;
            var pf = P<float>(index) / sf;
            return pf;
        }

        public float DerivePowerFactorTotal()
        {
            var sfTot = DeriveSTotal();
            // S here is derived from the summed P and Q, so a table with no power columns at all
            // returns 0.
            if (sfTot == 0) return 0f;
            var pf = DerivePTotal() / sfTot;
            return pf;
        }
        #endregion
    }
}
