/*
 * Stores a table column by column: each named column is a list of untyped cells, a row is the same
 * index in every list, and a name-to-index map finds the columns. Reads go either through strict
 * lookups that throw on a missing column or row, or through a shared converter. That converter
 * turns missing, null and NaN cells into null or the target type's default and converts stored
 * values to the requested type. Rows are added, set and removed across all lists at once. A
 * separate row counter, used by the add, delete and search methods, has to be kept in step with
 * the list lengths, and SetNumRows and FixupColumns do that. The named accessors build field
 * names, mostly through PQFields.GetFieldName with a channel, and the Derive methods compute
 * angles, magnitudes, totals and power factors from per-channel P, Q and S cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts.Extensions;
using System.Globalization;
using static Osprey.Common.DataContracts.Constants;
using static Osprey.Common.DataContracts.DuoData;

namespace Osprey.Common.DataContracts
{
    [Serializable]
   
    public class TableData
    {
        /// <summary>
        /// A row counter kept apart from NumRows: AddRow, DeleteRow, DeleteLastRow, GetRowIndex and
        /// the keyed AddRow read or change it, while NumRows reads the first column's length. The
        /// constructors leave it at zero even when they pre-fill rows, so SetNumRows or
        /// FixupColumns must bring it in line before those methods see the rows.
        /// </summary>
        internal int _numRows;

        /// <summary>
        /// Maps a column name to its position in Columns; every name-based read goes through it,
        /// and with the default comparer the names are case-sensitive.
        /// </summary>
        public Dictionary<string,int> ColumnLookup = new Dictionary<string, int>();
        /// <summary>
        /// One list per column, each holding that column's cells by row index; since a row is the
        /// same index across all lists, every row operation must touch every list to keep the
        /// lengths equal.
        /// </summary>
        public List<List<object>> Columns = new List<List<object>>();
                
        /// <summary>
        /// Leaves the table without columns; a caller filling Columns and ColumnLookup directly can
        /// then call FixupColumns to even the column lengths and set the row counter.
        /// </summary>
        public TableData()
        {
        }

        public TableData(IEnumerable<string> columns, int? numRows = null, int? rowCapacity = null)
        {
            // Positions follow enumeration order: columns ["A","B","C"] get 0, 1, 2. A repeated
            // name keeps its last position while ix still counts it, so ["A","A"] creates two
            // column lists with only index 1 reachable by name.
            int ix = 0;
            foreach (string s in columns)
            {
                ColumnLookup[s] = ix;
                ix++;
            }
            AddColumns(ix, numRows, rowCapacity);
        }

        public TableData(IDictionary<string, int> columns, int? numRows = null, int? rowCapacity = null)
        {
            // Each index must be below the column count and all must differ, so that the lists
            // created below map one to one; e.g. {A:0, B:2} fails the first check because 2 is not
            // below the count 2.
            if (columns.Any(x => x.Value >= columns.Count))
                throw new Exception("Column index may not be larger than column count:  " + columns.Select(x => $"[{x.Key},{x.Key}]").Concat(", "));
            if (columns.Values.Distinct().Count() != columns.Count)
                throw new Exception("Column index may not overlap : " + columns.Select(x => $"[{x.Key},{x.Key}]").Concat(", "));

            // The lists are created before the names are mapped, and positions come from the
            // dictionary values, not from its enumeration order.
            AddColumns(columns.Count, numRows,rowCapacity);
            foreach (var kvp in columns)
            {
                ColumnLookup[kvp.Key] = kvp.Value;
            }
        }

        private void AddColumns(int numCols, int? numRows = null, int? rowCapacity = null)
        {
            // When numRows is given, one array of that many nulls is copied into each new list, so
            // every column starts with numRows null cells but owns its own list. numRows wins over
            // rowCapacity, which only reserves space and leaves the columns empty. E.g. numRows 3
            // with 2 columns gives two lists of three nulls and NumRows 3, while the row counter
            // stays 0.
            object[] col = null;
            if (numRows != null)
                col = new object[numRows.Value];

            for (int i = 0; i < numCols; i++)
            {
                if (col != null)
                    Columns.Add(new List<object>(col));
                else if (rowCapacity != null)
                    Columns.Add(new List<object>(rowCapacity.Value));
                else
                    Columns.Add(new List<object>());
            }
        }

        public object GetCellValue(string fieldName, int rowNum)
        {
            // Strict lookup: an unknown name throws KeyNotFoundException from the dictionary
            // indexer, and a row past the column's end throws ArgumentOutOfRangeException, unlike
            // the Safe variants.
            return Columns[ColumnLookup[fieldName]][rowNum];
        }

        public object GetCellValueSafe(string fieldName, int rowNum, Type fieldType) // ignores whether nullable or not, returns whatever type passed instead
        {
            // A missing column reaches the shared converter as null and yields null or the type's
            // default.
            return GetCellValueSafe(GetColumn(fieldName), rowNum, fieldType);
        }

        public object GetCellValueSafe(string fieldName, int rowNum)    // returns value with type of value if there's a value
        {
            var col = GetColumn(fieldName);
            
            // A missing column or a row beyond its length gives null instead of throwing; the
            // stored object comes back without conversion.
            if (col == null || rowNum >= col.Count)
                return null;

            return col[rowNum];
        }

       

        public T GetCellValue<T>(string fieldName, int rowNum)
        {
            var col = Columns[ColumnLookup[fieldName]];
            // An empty column in a table whose first column has rows counts as never filled. E.g.
            // a column added after three rows gives default(T) for any row, while in a table with
            // no rows such a column throws IndexOutOfRangeException.
            if (col.Count == 0)
            {
                if (NumRows > 0)
                    return default(T);

                throw new IndexOutOfRangeException("Index out of range on " + fieldName);
            }

            var val = col[rowNum];
            // A stored null yields default(T), so for a non-nullable value type such as long a
            // null cell reads as 0.
            if (val == null)
                return default(T);

            // A value already of type T is unboxed directly. Anything else goes through
            // Convert.ChangeType with the invariant culture, so a stored string "1.5" becomes the
            // double 1.5 whatever the current locale.
            if (val is T)
                return (T) val;

            return (T)System.Convert.ChangeType(val, typeof(T), CultureInfo.InvariantCulture);
        }

        public T GetCellValueSafe<T>(string fieldName, int rowNum)
        {
            return (T) GetCellValueSafe(GetColumn(fieldName), rowNum, typeof(T));
        }

        public T GetCellValueSafe<T>(int colIndex, int rowNum)
        {
            // The index goes straight into Columns, so an index past the column count throws
            // instead of returning a default.
            return GetCellValueSafe<T>(Columns[colIndex], rowNum);
        }

        public object GetCellValueSafe(List<object> col, int rowNum, Type colType)
        {
            // This is the shared conversion behind every Safe accessor. For a Nullable type the
            // underlying type becomes the target, and underlyingType stays non-null to record that
            // null is an allowed result.
            var underlyingType = Nullable.GetUnderlyingType(colType);
            colType = underlyingType ?? colType; // if nullable, should return null

            //deal with column and value possibly being null

            object val = col == null || rowNum >= col.Count ? null : col[rowNum];

            // Null and NaN count alike as empty. E.g. a NaN cell read as double returns 0.0
            // through Activator.CreateInstance, read as double? it returns null, and read as a
            // reference type such as string it returns null.
            if (val == null || (val is float?  && Single.IsNaN((float)val)) || (val is double?  && Double.IsNaN((double)val)))
            {
                if (colType.IsValueType && underlyingType == null) // want null result for non-nullable types
                    return Activator.CreateInstance(colType);
                
                return null;
            }

            var dataType = val.GetType();

            // An exact type match returns the stored object as is and skips conversion.
            if (dataType == colType)
                return val;

            // Enum targets take a stored integral value; e.g. a stored int 2 becomes the enum
            // value 2 whether or not a member with that value is declared.
            if (colType.IsEnum)
                return Enum.ToObject(colType, val);

            // A value that Convert cannot handle is returned only if it is already assignable to
            // the target, such as a derived type read as its base; any other mismatch throws.
            if (!(val is IConvertible))
            {
                if (colType.IsAssignableFrom(dataType))
                    return val;

                throw new Exception($"Cannot change type {dataType} to {colType}");
            }

            // Convertible values, such as an int read as double or a float read as int, go through
            // Convert.ChangeType with the invariant culture; a float 2.5 read as int rounds to
            // even and gives 2.
            return Convert.ChangeType(val, colType, CultureInfo.InvariantCulture);
        }

        public T GetCellValueSafe<T>(List<object> col, int rowNum)
        {
            return (T) GetCellValueSafe(col, rowNum, typeof (T));
        }

        public bool CellValueIsNull(string fieldName , int rowNum)
        {
            var col = GetColumn(fieldName);
            // A missing column or row counts as null, but a stored NaN does not, unlike in
            // GetCellValueSafe.
            if (col == null || rowNum >= col.Count)
                return true;

            return col[rowNum] == null;
        }

        /// <summary>Sets one cell of the named column (the row must exist); a column the table lacks (its mapper maps no field to it) is skipped.</summary>
        public void SetCellValue(string fieldName, int rowNum, object value)
        {
            var column = GetColumn(fieldName);
            if (column != null) column[rowNum] = value;
        }

        /// <summary>Sets the named column's cell in the last row (the one AddRow just added).</summary>
        public void SetCellValue(string fieldName, object value)
        {
            // The row is taken from NumRows, the first column's length, not from the row counter;
            // when the first column is empty the index is -1 and the write throws.
            SetCellValue(fieldName, NumRows - 1, value);
        }

        public List<object> GetColumn(string fieldname)
        {
            int i;
            // TryGetValue makes an unknown name return null instead of throwing; the Safe readers
            // that take a name, HasColumn and SetCellValue all depend on this.
            if (ColumnLookup.TryGetValue(fieldname, out i))
            {
                return Columns[i];
            }
            return null;
        }

        public bool HasColumn(string fieldName)
        {
            return GetColumn(fieldName) != null;
        }

        public int NumRows
        {
            get
            {
                // The row count comes from the first column only, so it assumes all columns share
                // one length; e.g. lengths [3, 5] report 3 until FixupColumns evens both to 5.
                return Columns != null && Columns.Count > 0 ? Columns[0].Count : 0;
            }
        }

        public int Count
        {
            get { return NumRows; }
        }

        public void AddRow()
        {
            // Appends a null to each column so a row index stays aligned across all lists, then
            // advances the counter.
            foreach (var col in Columns)
                col.Add(null);

            _numRows++;
        }

        public void AddRow(IEnumerable values)
        {
            var i = 0;
            // Values go by position into columns 0, 1, 2 and so on, so the caller must supply them
            // in Columns order, one per column: more values than columns throws, and fewer leaves
            // the later columns a row shorter.
            foreach (var value in values)
            {
                Columns[i].Add(value);
                i++;
            }
            _numRows++;
        }

        public void SetRow(int rowIndex, IEnumerable values)
        {
            var i = 0;
            foreach (var val in values)
            {
                // Overwrites the cells of an existing row in column order; the row counter stays
                // unchanged because no row is added.
                Columns[i][rowIndex] = val;
                i++;
            }
        }        

        public int AddRow(string columnName, object value)
        {
            // Gives a row keyed by a column value: e.g. with "Channel" holding [1, 4], asking for
            // 4 returns 1, and asking for 7 appends an empty row and returns 2. The new row's key
            // cell stays null, so the caller must set it, or the next lookup for 7 adds another
            // row.
            var rowNum = GetRowIndex(columnName, value);
            if (rowNum < 0)
            {
                AddRow();
                return _numRows - 1;
            }

            return rowNum;
        }

        /// <summary>
        /// Finds a row index for a value in a specific column.
        /// </summary>
        /// <param name="columnName">Name of the column in which the value will reside.</param>
        /// <param name="value">The value to find in the row.</param>
        /// <returns>The index for the row containing the value.</returns>
        public int GetRowIndex(string columnName, object value)
        {            
            // An unknown column name throws KeyNotFoundException here.
            var colNum = ColumnLookup[columnName];
            // Scans the rows below the counter, not below NumRows, so rows that exist only through
            // a constructor or direct list writes are not searched until the counter is set.
            for (var i = 0; i < _numRows; i++)
            {
                // object.Equals compares the boxed values including their type, so a stored int 5
                // does not match a long 5.
                if (Equals(Columns[colNum][i], value))
                    return i;
            }
            return -1;
        }
        
        public void DeleteLastRow()
        {
            if (_numRows > 0)
            {
                // Each column loses the cell at the counter's last index, so the counter must
                // match the list lengths; with zero rows nothing happens.
                foreach (var col in Columns)
                    col.RemoveAt(_numRows - 1);
                _numRows--;
            }
        }

        public void DeleteRow(int rowIndex)
        {
            // Indices at or past the counter are ignored. Cells after the removed row shift up by
            // one, so any row index held for a later row now points one row further on.
            if (_numRows > rowIndex)
            {
                foreach (var col in Columns)
                    col.RemoveAt(rowIndex);
                _numRows--;
            }
        }

        public object[] GetRow(int rowIndex)
        {
            var row = new object[Columns.Count];
            for (var i = 0; i < Columns.Count; i++)
            {
                // An empty column leaves a null in its slot instead of throwing, so a row read
                // from a partly filled table still has one entry per column.
                if (Columns[i].Count > 0)
                {
                    row[i] = Columns[i][rowIndex];
                }
            }
            return row;
        }

        public void AddRows(int noRows)
        {
            // Each added row is all nulls and advances the counter once.
            for (var i = 0; i < noRows; i++)
                AddRow();
        }

        public void SetNumRows(int numRows)
        {
            // Only the counter changes and the column lists keep their length, so the value should
            // match them before the row methods that use the counter are called.
            _numRows = numRows;
    }

        //this is so constructors can be used  and add/remove columns methods do not have to be called
        public void FixupColumns()
        {
            // The counter is reset from the first column; a longer column later raises it, also
            // when the first column is empty.
            _numRows = NumRows;
            if (Columns != null)
            {
                foreach (var col in Columns)
                {
                    // A longer column restarts the pass. The first column is padded to that length
                    // so NumRows returns it on the restart; without the padding the restart would
                    // drop the counter back and recurse without end. E.g. lengths [2, 0, 3]:
                    // column 1 is padded to 2, column 2 raises the counter to 3, column 0 is
                    // padded, and the restart pads column 1 to 3.
                    if (col.Count > _numRows)
                    {
                        _numRows = col.Count;

                        var firstCol = this.Columns[0];
                        for (int i = firstCol.Count; i < _numRows; i++)
                        {
                            firstCol.Add(null);
                        }
                        FixupColumns();// start over 
                        return;
                    }
                    // Shorter columns are padded with null up to the counter so every list ends
                    // with the same length.
                    for (int i = col.Count; i < _numRows; i++)
                            col.Add(null);
                }
            }
        }

        public DateTime Timestamp(int row = 0)
        {
            // Uses the strict GetCellValue, so a missing Timestamp column throws; a null cell
            // reads as 0 before it is passed to ConvertTimestamp.
            return ConvertTimestamp(GetCellValue<long>("Timestamp", row));
        }

        public DateTime StartTime(int row = 0)
        {
            return ConvertTimestamp(GetCellValue<long>("StartTime", row));
        }

        public int StartPreStoreTime(int row = 0)
        {
            // The Safe path returns 0 when the column or row is missing or the cell is null or
            // NaN.
            return GetCellValueSafe<int>("StartPreStoreTime", row);
        }

        public int StartPostStoreTime(int row = 0)
        {
            return GetCellValueSafe<int>("StartPostStoreTime", row);
        }

        public int StopPreStoreTime(int row = 0)
        {
            return GetCellValueSafe<int>("StopPreStoreTime", row);
        }

        public int StopPostStoreTime(int row = 0)
        {
            return GetCellValueSafe<int>("StopPostStoreTime", row);
        }

        public int Period(int row = 0)
        {
            // A strict read like Timestamp: a missing Period column throws instead of yielding 0.
            return GetCellValue<int>("Period", row);
        }

        public T CrestFactor<T>(int channel, int row = 0, bool? isMax = null)
        {
            // PQFields.GetFieldName builds the field name from the base name, the channel and
            // isMax; a name the table lacks yields default(T), which is null for a nullable T.
            return GetCellValueSafe<T>(PQFields.GetFieldName("Crest", channel, isMax), row);
        }

        /// <summary>
        /// This reads the "VPosMag" field for the channel.
        /// </summary>
        public T VPosMag<T>(int channel, int row = 0)
        {
            // This is the channel form of VPosMag. A call with one argument, such as
            // VPosMag<float>(2), binds to the row-only overload, because C# prefers the overload
            // that needs no default argument, so it reads the plain VPosMag column at row 2.
            return GetCellValueSafe<T>(PQFields.GetFieldName("VPosMag", channel), row);
        }

        public T Flicker<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("Flicker", channel), row);
        }

        public T FlickerLT<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("FlickerLT", channel), row);
        }

        public T VRms<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VRms", channel, isMax), row);
        }

        public T VAvg<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VAvg", channel, isMax), row);
        }

        public T VRmsUnderdeviation<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VRmsUnderdeviation", channel, isMax), row);
        }

        public T VRmsOverdeviation<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VRmsOverdeviation", channel, isMax), row);
        }

        public T IRms<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("IRms", channel, isMax), row);
        }

        public T IAvg<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("IAvg", channel, isMax), row);
        }

        public T IRipple<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("IRipple", channel, isMax), row);
        }

        public T VTHD<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VTHD", channel, isMax), row);
        }

        public T ITHD<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("ITHD", channel, isMax), row);
        }

        public T ITDD<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("ITDD", channel, isMax), row);
        }

        public T KFactor<T>(int channel, int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("KFactor", channel, isMax), row);
        }        

        // power

        public T P<T>(int channel, int row = 0)
        {
            // The per-channel P, Q and S cells feed the Derive methods at the end of the class.
            return GetCellValueSafe<T>(PQFields.GetFieldName("P", channel), row);
        }

        public T Q<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("Q", channel), row);
        }

        public T S<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("S", channel), row);
        }

        public T PImport<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("PImport", channel), row);
        }

        public T QImport<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("QImport", channel), row);
        }

        public T SImport<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("SImport", channel), row);
        }

        public T PExport<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("PExport", channel), row);
        }

        public T QExport<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("QExport", channel), row);
        }

        public T SExport<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("SExport", channel), row);
        }

        public T PowerAngle<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("PowerAngle", channel), row);
        }

        public double? PowerFactor(int channel, int row = 0)
        {
            var angle = PowerAngle<double?>(channel, row);
            // The angle is read as double?, so a missing or NaN cell becomes null and the power
            // factor is null instead of cos(0) = 1.
            return CalcPF(angle);
        }

        private double? CalcPF(double? powerAngle)
        {
            if (!powerAngle.HasValue)
                return null;

            // Converts degrees to radians before the cosine: an angle of 60 gives 0.5, 0 gives 1,
            // and -60 also gives 0.5, so the sign of the angle is lost.
            return Math.Cos(Math.PI / 180 * powerAngle.Value);
        }

        #region Total Power Field

        public T PTotal<T>(int row = 0)
        {
            // Total fields use the plain column name, with no channel or isMax passed to a name
            // builder.
            return GetCellValueSafe<T>("PTotal", row);
        }

        public T QTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("QTotal", row);
        }

        public T SImportTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("SImportTotal", row);
        }

        public T PImportTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("PImportTotal", row);
        }

        public T QImportTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("QImportTotal", row);
        }

        public T PExportTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("PExportTotal", row);
        }

        public T QExportTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("QExportTotal", row);
        }

        public T SExportTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("SExportTotal", row);
        }

        public T STotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("STotal", row);
        }

        public T PowerAngleTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("PowerAngleTotal", row);
        }

        public double? PowerFactorTotal(int row = 0)
        {
            var angle = PowerAngleTotal<double?>(row);
            return CalcPF(angle);
        }
        #endregion

        //Fundamental Power

        public T PFundam<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("PFundam", channel), row);
        }

        public T QFundam<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("QFundam", channel), row);
        }

        public T SFundam<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("SFundam", channel), row);
        }
        
        public T FundamPowerAngle<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("FundamPowerAngle", channel), row);
        }
        
        public double? FundamPowerFactor(int channel, int row = 0)
        {
            var angle = FundamPowerAngle<double?>(channel, row);
            return CalcPF(angle);
        }

        #region Fundamental Total Power Field


        public T PFundamTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("PFundamTotal", row);
        }

        public T QFundamTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("QFundamTotal", row);
        }

        public T SFundamTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("SFundamTotal", row);
        }

        public T FundamPowerAngleTotal<T>(int row = 0)
        {
            return GetCellValueSafe<T>("FundamPowerAngleTotal", row);
        }

        public double? FundamPowerFactorTotal(int row = 0)
        {
            var angle = FundamPowerAngleTotal<double?>(row);
            return CalcPF(angle);
        }
        #endregion

        //Fundamental Voltage Unbalance
        //channels V1,V2-C1* and V3-C2*
        //* for Delta-Y transformer type
        public T VFundamMag<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VFundamMag", channel), row);
        }

        public T VFundamAng<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VFundamAng", channel), row);
        }

        //channels I1,I2-C1* and I3-C2*
        //* for Delta-Y transformer type
        public T IFundamMag<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("IFundamMag", channel), row);
        }

        public T IFundamAng<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("IFundamAng", channel), row);
        }

        // Channel 0-3
        public T VPercentageDeclared<T>(int channel, int row = 0)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("VPercentageDeclared", channel), row);
        }

        public T VUnbalance<T>(int row = 0, bool? isMax = null)
        {
            // This GetFieldName overload takes only isMax, so unbalance and frequency are read
            // from one column per table, not one per channel.
            return GetCellValueSafe<T>(PQFields.GetFieldName("VUnbalance", isMax), row);
        }

        public T IUnbalance<T>(int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("IUnbalance", isMax), row);
        }

        public T Frequency<T>(int row = 0, bool? isMax = null)
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("Frequency", isMax), row);
        }

        // symmetrical component quantities

        // positive magnitude
        public T VPosMag<T>(int row = 0)
        {
            // Reads the plain VPosMag column, which is distinct from the per-channel columns read
            // by the other VPosMag overload.
            return GetCellValueSafe<T>("VPosMag", row);
        }

        public T VPosAng<T>(int row = 0)
        {
            return GetCellValueSafe<T>("VPosAng", row);
        }

        // negative magnitude
        public T VNegMag<T>(int row = 0)
        {
            return GetCellValueSafe<T>("VNegMag", row);
        }

        public T VNegAng<T>(int row = 0)
        {
            return GetCellValueSafe<T>("VNegAng", row);
        }

        // zero magnitude
        public T VZeroMag<T>(int row = 0)
        {
            return GetCellValueSafe<T>("VZeroMag", row);
        }

        public T VZeroAng<T>(int row = 0)
        {
            return GetCellValueSafe<T>("VZeroAng", row);
        }

        // positive magnitude
        public T IPosMag<T>(int row = 0)
        {
            return GetCellValueSafe<T>("IPosMag", row);
        }

        public T IPosAng<T>(int row = 0)
        {
            return GetCellValueSafe<T>("IPosAng", row);
        }

        // negative magnitude
        public T INegMag<T>(int row = 0)
        {
            return GetCellValueSafe<T>("INegMag", row);
        }

        public T INegAng<T>(int row = 0)
        {
            return GetCellValueSafe<T>("INegAng", row);
        }

        // zero magnitude
        public T IZeroMag<T>(int row = 0)
        {
            return GetCellValueSafe<T>("IZeroMag", row);
        }

        public T IZeroAng<T>(int row = 0)
        {
            return GetCellValueSafe<T>("IZeroAng", row);
        }

        
        //Fitness for use

        public byte? IECFlagByte(int row = 0)
        {
            var flags = GetCellValue<short?>("IECConformanceFlags", row);
            // A null flag word gives null; otherwise IECConformanceBool decides, and a null result
            // from it counts as 0.
            return !flags.HasValue? (byte?)null : (Constants.IECConformanceBool(flags).GetValueOrDefault() ? (byte) 1 : (byte) 0);
        }

        public bool? IECFlag(int row = 0)
        {
            // Uses the strict GetCellValue, so a missing IECConformanceFlags column throws
            // KeyNotFoundException instead of returning null.
            short? flags = GetCellValue<short?>("IECConformanceFlags", row);
            if (!flags.HasValue)
                return null;

            return Constants.IECConformanceBool(flags);
        }

        public bool? IECFlickerFlag(int row = 0)
        {
            short? flags = GetCellValue<short?>("IECConformanceFlags", row);
            if (!flags.HasValue)
                return null;

            // Only the flicker part of the flag word is tested here, through
            // IsFlickerLTFlaggedBool.
            return Constants.IsFlickerLTFlaggedBool(flags);
        }

        public byte? IECFlickerFlagByte(int row = 0)
        {
            short? flags = GetCellValue<short?>("IECConformanceFlags", row);
            return !flags.HasValue? (byte?)null : (Constants.IsFlickerLTFlaggedBool(flags).GetValueOrDefault() ? (byte)1 : (byte)0);
        }

        //events
        public T CurrentState<T>(int row = 0)             //bitmap of disturbances in progress
        {
            return GetCellValueSafe<T>("CurrentState", row);
        }

        public T PreviousState<T>(int row = 0)            //bitmap of disturbances in progress
        {
            return GetCellValueSafe<T>("PreviousState", row);
        }

        /// <summary>
        /// Represents a bitmask of digital inputs where 
        /// 0 = open and 1 = closed.
        /// </summary>
        public T DigitalIn<T>(int channel, int row = 0)   //bitmask of digital inputs: 0=open, 1=closed
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("DigitalIn", channel), row);
        }


        public long Duration(int row = 0)                 //length of event in nanoseconds
        {
            // A Safe read, so a missing Duration gives 0.
            return GetCellValueSafe<long>("Duration", row);
        }

        //min,max
        public T Minimum<T>(int channel, int row = 0)              //dip/sag section depth
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("Minimum", channel), row);
        }

        public T Maximum<T>(int channel, int row = 0)             //max eleation or peak for impulses/transients
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("Maximum", channel), row); 

        }

        public T MaxPhaseAngleDeviation<T>(int channel, int row = 0)      //max phase angle deviation in  degrees
        {
            return GetCellValueSafe<T>(PQFields.GetFieldName("MaxPhaseAngleDeviation", channel), row); 
        }

        public T Threshold<T>(int? channel, int row = 0)               //dip/sag threshold
        {
            // A null channel selects the single Threshold column, while a channel value builds a
            // per-channel name.
            if (channel.HasValue)
                return GetCellValueSafe<T>(PQFields.GetFieldName("Threshold", channel.Value), row);

            return GetCellValueSafe<T>("Threshold", row); 
        }

        public bool? IsUpperLimitExceeded(int? channel, int row = 0)
        {
            var exceeded = channel.HasValue
                ? GetCellValueSafe<byte?>(PQFields.GetFieldName("IsUpperLimitExceeded", channel.Value),
                    row)
                : GetCellValueSafe<byte?>("IsUpperLimitExceeded", row);
            // Any non-zero byte counts as exceeded: 0 gives false, 1 or 255 give true, and a
            // missing cell gives null.
            return exceeded.HasValue ? exceeded.Value != 0 : (bool?)null;
        }

        //TransferFunctionOnEntry
        public T TransferFunctionOnEntry<T>(int? channel, int row = 0)
        {
            return channel.HasValue
                ? GetCellValueSafe<T>(PQFields.GetFieldName("TransferFunctionOnEntry", channel.Value), row)
                : GetCellValueSafe<T>("TransferFunctionOnEntry", row);
        }
 
        public bool HasCurrentData(int row = 0)
        {
            // Tests the IRms_0 column by its literal name; the column must exist and hold a
            // non-null cell at that row, and a row past the column's length throws instead of
            // returning false.
            return (ColumnLookup.ContainsKey("IRms_0") && Columns[ColumnLookup["IRms_0"]][row] != null);
        }

        public T[] GetFieldArray<T>(string fieldBase, int row)
        {
            // Always reads channels 0 to 3; a channel column the table lacks leaves default(T) in
            // its slot.
            var fields = new T[4];
            for (var i = 0; i < 4; i++)
                fields[i] = GetCellValueSafe<T>(PQFields.GetFieldName(fieldBase, i), row);

            return fields;
        }

        //fill in fields from ten phase calcs
        public float DerivePowerAngle(int index)
        {
            // Atan2(Q, P) converted to degrees, with missing cells read as 0: P = 1 and Q = 1 give
            // 45, P = -1 and Q = 0 give 180, and P = Q = 0 gives 0.
            return (float)(Math.Atan2(Q<float>(index), P<float>(index)) * 180 / Math.PI);
        }

        public float DeriveSFundam(int index)
        {
            // The magnitude of the fundamental P and Q: PFundam 3 and QFundam 4 give 5.
            return (float)(Math.Sqrt(Math.Pow(QFundam<float>(index),2) + Math.Pow(PFundam<float>(index), 2) ));
        }

        public float DeriveS(int index)
        {
            return (float)(Math.Sqrt(Math.Pow(Q<float>(index), 2) + Math.Pow(P<float>(index), 2)));
        }

        public float DerivePFundamTotal()
        {
            // Sums channels 0 to 2 only, so channel 3 and higher are left out, and a missing
            // channel adds 0.
            var sum = PFundam<float>(0) + PFundam<float>(1) + PFundam<float>(2);
            return sum;
        }

        public float DeriveQFundamTotal()
        {
            var sum = QFundam<float>(0) + QFundam<float>(1) + QFundam<float>(2);
            return sum;
        }

        public float DeriveQTotal()
        {
            var sum = Q<float>(0) + Q<float>(1) + Q<float>(2);
            return sum;
        }

        public float DeriveSFundamTotal()
        {
            // Built from the derived totals, not from the stored total columns: totals P 6 and Q 8
            // give 10.
            return (float)(Math.Sqrt(Math.Pow(DeriveQFundamTotal(), 2) + Math.Pow(DerivePFundamTotal(), 2)));
        }

        public float DeriveSTotal()
        {
            return (float)(Math.Sqrt(Math.Pow(DeriveQTotal(), 2) + Math.Pow(DerivePTotal(), 2)));
        }

        public float DerivePTotal()
        {
            var sum = P<float>(0) + P<float>(1) + P<float>(2);
            return sum;
        }

        public float DerivePowerAngleTotal()
        {
            // The angle of the summed Q over the summed P, in degrees, as in DerivePowerAngle.
            return (float)(Math.Atan2(DeriveQTotal(), DerivePTotal()) * 180 / Math.PI);
        }

        public float DerivePowerFactor(int index)
        {
            // Reads the stored S, not DeriveS; a zero, missing or NaN S returns 0 instead of
            // dividing by zero. E.g. P 3 with S 5 gives 0.6.
            var s = S<float>(index);
            if (s == 0)
                return 0;

            return P<float>(index) / s;
        }

        // tenphase calcs that include P column check before continuing
        public float DerivePowerFactorTotal()
        {
            // Uses the derived S total, so zero power on all three channels returns 0 instead of
            // the NaN from 0/0.
            var s = DeriveSTotal();
            if (s == 0)
                return 0;

            return DerivePTotal() / s;
        }
    }
}
