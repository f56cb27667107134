/*
 * Builds and fills a column-oriented table on top of TableData, where ColumnLookup maps a column
 * name to its index in Columns and each column is a list of row values. A table is laid out from a
 * FieldMapper's database column names or from a decoder's source field names. It is then filled by
 * decoding blobs per row (ReadBlob, ReadFilteredBlob), by appending harmonics rows, or by setting
 * cells through the mapper. Filled rows are written out as command parameters, CSV text or a debug
 * string, or copied into objects whose public property names match column names. The index-based
 * writers rely on Columns being in the same order as the mapper's column list and the command's
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	[Serializable]
    public class TableDataHandler : TableData
    {
        /// <summary>
        /// Set only by the constructors that take a FieldMapper; the decoder-only and content-only
        /// constructors leave it null. ReadBlob, ReadFilteredBlob and SetCommandParameters use it.
        /// </summary>
        private FieldMapper _mapper;

        /// <summary>
        /// Lays out one column per distinct database column name, in the mapper's first-seen order,
        /// each prefilled with numRows nulls. For example, names [A, B, A] with numRows 3 give A at
        /// 0 and B at 1, each holding three nulls. With numRows 0 each column starts empty and
        /// grows by appending.
        /// </summary>
        public TableDataHandler(int numRows, FieldMapper mapper)
        {
            _mapper = mapper;

            // One array of nulls serves as the template; new List<object>(array) copies its
            // elements, so the columns do not share storage.
            var dummyArray = new object[numRows];
            _numRows = numRows;

            var distinctDbColumnNames = mapper.DbColumnNames.Distinct().ToList();
            for (int i = 0; i < distinctDbColumnNames.Count; i++)
            {
                ColumnLookup[distinctDbColumnNames[i]] = i;
                if (numRows > 0)
                    Columns.Add(new List<object>(dummyArray));
                else
                    Columns.Add(new List<object>());
            }
        }

        /// <summary>
        /// Lays out columns from the decoder's raw source field names; no mapper is kept.
        /// </summary>
        public TableDataHandler(int numRows, BlobDecoder decoder)
        {
            _numRows = numRows;
            AddFields(decoder);
        }

        /// <summary>
        /// Takes over the row count, name lookup and column lists of an existing table; no mapper
        /// is set.
        /// </summary>
        public TableDataHandler(TableData content)
        {
            _numRows = content.NumRows;
            ColumnLookup = content.ColumnLookup;
            Columns = content.Columns;
        }
        public TableDataHandler(TableData content, FieldMapper mapper) : this(content)
        {
            _mapper = mapper;
        }

        /// <summary>
        /// Returns a plain TableData, not a handler, with one column per raw decoder field, each
        /// prefilled with numRows nulls.
        /// </summary>
        public static TableData Create(int numRows, BlobDecoder decoder)
        {
            var list = new TableData { _numRows = numRows };
            AddFields(list, decoder);
            return list;
        }

		/// <summary>
		/// Same as the decoder overload but with an explicit list of names; null names are skipped.
		/// </summary>
		public static TableData Create(int numRows, IEnumerable<string> fields)
        {
			var list = new TableData { _numRows = numRows };
            AddFields(list, fields);
            return list;
        }
        public FieldMapper GetMapper()
        {
            return _mapper;
        }

        /// <summary>Sets the cell of the column the mapper gives the decoder's source field; an unmapped field is skipped.</summary>
        public void SetDecoderCellValue(string sourceFieldName, int rowNum, object value, FieldMapper mapper)
        {
            string dbColumnName;
            if (mapper.TryGetValue(sourceFieldName, out dbColumnName))
                SetCellValue(dbColumnName, rowNum, value);
        }

        public void AddFields(BlobDecoder decoder)
        {
            AddFields(this, decoder);
        }

        static void AddFields(TableData table, BlobDecoder decoder)
        {
            AddFields(table, decoder.SourceFieldsRaw);
		}

		/// <summary>
		/// Appends one column per non-null name, each prefilled with the table's row count of
		/// nulls. A duplicate name points the lookup at the newest column, while the earlier column
		/// stays in Columns with no name pointing to it.
		/// </summary>
		public static void AddFields(TableData table, IEnumerable<string> fields)
        {
            var dummyArray = new object[table._numRows];

            foreach (var fieldName in fields)
            {
                if (fieldName != null)
                {
                    // Records the start position of a column
                    table.ColumnLookup[fieldName] = table.Columns.Count;
                    if (table._numRows > 0)
                        table.Columns.Add(new List<object>(dummyArray));
                    else
                        table.Columns.Add(new List<object>());
                }
            }
        }

        /// <summary>
        /// Only a column with no values at all is removed, which happens when the table was made
        /// with zero rows and nothing was appended; a prefilled column of nulls is kept. The names
        /// are collected first because DeleteColumn changes ColumnLookup during the loop.
        /// </summary>
        public void RemoveEmptyColumns()
        {
            var emptyColumns = ColumnLookup.Keys.Where(
                                               x =>
                                               {
                                                   var columns = GetColumn(x);
                                                   return columns != null && columns.Count == 0;
                                               }).ToList();

            foreach (var col in emptyColumns)
            {
                DeleteColumn(col);
            }
        }

        /// <summary>
        /// Removing a column shifts every later column down by one, so lookup indexes above the
        /// removed one are each lowered to stay aligned. For example, with A=0, B=1, C=2, deleting
        /// B leaves A=0, C=1. Returns false when the name is unknown.
        /// </summary>
        public bool DeleteColumn(string columnName)
        {
            int index;
            if (ColumnLookup.TryGetValue(columnName, out index))
            {
                Columns.RemoveAt(index);
                ColumnLookup.Remove(columnName);

                // ToList takes a snapshot so entries can be reassigned while looping.
                foreach (var store in ColumnLookup.ToList())
                {
                    if (store.Value > index) ColumnLookup[store.Key] = store.Value - 1;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// For every mapped source field, appends one value per harmonics row to the field's
        /// column, so the columns grow by data.Length entries rather than filling prefilled rows.
        /// The names of the columns written are added to columnsPopulated when it is given.
        /// </summary>
        public void AddHarmonicsRows(HarmonicsDataTransfer harmonics, BlobDecoder decoder, FieldMapper mapper, HashSet<string> columnsPopulated, bool isMinMax)
        {
            var data = harmonics.GetAllData(decoder);
            // Without current data only the first NumVoltageFields fields carry values. For
            // example, with 10 source fields and NumVoltageFields 4, fields 4 to 9 are written as
            // null in every row.
            var validHarmsNumVoltsFields = harmonics.HasCurrentData ? decoder.SourceFieldNames.Count : decoder.NumVoltageFields;
            for (var fieldIndex = 0; fieldIndex < decoder.SourceFieldNames.Count; fieldIndex++)
            {
                var sourceFieldName = decoder.SourceFieldNames[fieldIndex];

                if (sourceFieldName == "HarmonicNumber" && isMinMax)
                    continue; // min max has a special field which we don't want to add

                string dbColumnName;
                if (!mapper.TryGetValue(sourceFieldName, out dbColumnName))
                    continue;

                var colIndex = ColumnLookup[dbColumnName];
                var column = Columns[colIndex];
                if (columnsPopulated != null)
                    columnsPopulated.Add(dbColumnName);

                var systemType = mapper.SystemType[dbColumnName];
                for (var i = 0; i < data.Length; i++)
                {
                    var value = fieldIndex < validHarmsNumVoltsFields ? data[i][fieldIndex] : null;
                    // Nulls stay null. A value whose runtime type differs from the mapper's
                    // SystemType for the column is converted with Convert.ChangeType, which throws
                    // when no conversion exists.
                    if (value == null)
                        column.Add(null);
                    else if (value.GetType() != systemType)
                        column.Add(Convert.ChangeType(value, systemType));
                    else
                        column.Add(value);
                }
            }
        }

        /// <summary>
        /// Sets every writable public instance property of poco from the cell whose column has the
        /// property's name in the given row, using whatever GetCellValueSafe returns for the
        /// property's type, and returns the same object.
        /// </summary>
        public T CopyToPocoFromRow<T>(T poco, int rowIndex = 0)
        {
            var pis = new List<PropertyInfo>(typeof (T).GetProperties(BindingFlags.Instance | BindingFlags.Public));
            foreach (var propertyInfo in pis)
            {
                if (!propertyInfo.CanWrite) continue;

                var rawValue = GetCellValueSafe(propertyInfo.Name, rowIndex, propertyInfo.PropertyType);

                propertyInfo.SetValue(poco, rawValue, null);
            }
            return poco;
        }

        /// <summary>
        /// True for null or for a value type equal to its default, such as 0 or false; any non-null
        /// reference value gives false.
        /// </summary>
        static bool IsDefault(object value)
        {
            if (value == null) return true;
            var type = value.GetType();
            if (type.IsValueType && value.Equals(Activator.CreateInstance(type))) return true;
            return false;
        }

        /// <summary>
        /// Single-name form of AddFields, without the null check.
        /// </summary>
        public static void AddField(TableData table, string field)
        {
            table.ColumnLookup[field] = table.Columns.Count;
            if (table._numRows > 0)
                table.Columns.Add(new List<object>(new object[table._numRows]));
            else
                table.Columns.Add(new List<object>());
        }

        /// <summary>
        /// Creates one T per row with its parameterless constructor, then fills each writable
        /// property whose name matches a column, column by column. Properties without a matching
        /// column keep their constructed values.
        /// </summary>
        public List<T> ToList<T>()
        {
            var ret = new List<T>();
            if (NumRows == 0)
            {
                return ret;
            }
            for (var i = 0; i < NumRows; i++)
            {
                var poco = Activator.CreateInstance<T>();
                ret.Add(poco);
            }

            var pis = typeof(T).GetProperties().ToList();
            foreach (var propertyInfo in pis)
            {
                if (!propertyInfo.CanWrite || !ColumnLookup.ContainsKey(propertyInfo.Name)) continue;

                var column = Columns[ColumnLookup[propertyInfo.Name]];
                // Nullable enum properties are handled through their underlying enum type: the
                // stored number is turned into the enum with Enum.ToObject, and null stays null.
                var type = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                if (type.IsEnum)
                {
                    for (var i = 0; i < NumRows; i++)
                    {
                        propertyInfo.SetValue(ret[i], column[i] == null ? null : Enum.ToObject(type, column[i]), null);
                    }
                }
                else
                {
                    for (var i = 0; i < NumRows; i++)
                    {
                        propertyInfo.SetValue(ret[i], column[i], null);
                    }
                }
            }

            // copy the ticks of fields that have a matching date time property
            foreach (var propertyInfo in pis.Where(p => p.CanWrite && p.PropertyType == typeof(long) && p.Name.EndsWith("Ticks")))
            {
                // Drops the five-letter suffix Ticks, so StartTicks looks for a property named
                // Start. When one exists and a StartTicks column exists, that column is copied in
                // as long values.
                var dtName = propertyInfo.Name.Substring(0, propertyInfo.Name.Length - 5);
                // dateTime property found
                if (pis.Where(p => p.Name.Equals(dtName)).Count() > 0 && ColumnLookup.ContainsKey(propertyInfo.Name))
                {
                    var column = Columns[ColumnLookup[propertyInfo.Name]];
                    for (var i = 0; i < NumRows; i++)
                    {
                        var ticks = (long?)(column[i]);
                        propertyInfo.SetValue(ret[i], ticks, null);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Decoding and mapping of the whole blob into the given row is left to the decoder, using
        /// this table's mapper.
        /// </summary>
        public void ReadBlob(BlobDecoder decoder, byte[] blob, int rowNum, ScaleFactors scaleFactors, bool hasCurrentData)
        {
            var reader = new BinaryReader(new MemoryStream(blob));
            decoder.DecodeAndMap(reader, this, rowNum, scaleFactors, _mapper, hasCurrentData);
        }

        public void ReadFilteredBlob(BlobDecoder decoder, byte[] blob, int rowNum, ScaleFactors scaleFactor, bool hasCurrentData, TrendFilter trendFilter)
        {
            // TotalLen starts at -1 in a new TrendFilter, so the first call lets the decoder
            // initialize the filter and later calls reuse it.
            if (trendFilter.TotalLen < 0)
            {   // first run, the filter is not yet initialized
                decoder.InitializeTrendFilter(trendFilter);
            }
            var reader = new BinaryReader(new MemoryStream(blob));
            // Included fields are decoded in the filter's order from one shared reader. Blank
            // names are skipped, and only a raw field index above zero is decoded.
            for (int i = 0; i < trendFilter.IncludedFields.Length; i++)
            {
                var field = trendFilter.IncludedFields[i];
                if (string.IsNullOrWhiteSpace(field))
                    continue;
                var fieldIndex = decoder.GetRawFieldIndex(field);
                if (fieldIndex > 0)
                    decoder.DecodeField(reader, fieldIndex, _mapper, scaleFactor, this, rowNum);
            }
            // Derived values are computed after all included fields of the row are in place.
            decoder.DoDerivations(this, rowNum, _mapper);
        }

        /// <summary>
        /// Writes row rowNum into the command's parameters by position, parameter i getting column
        /// i, so the command must list its parameters in the mapper's column order. For doubles and
        /// floats, NaN becomes DBNull, positive infinity 1e12 and negative infinity -1e12; for
        /// example float.NegativeInfinity is sent as -1e12. Finite values and other types are sent
        /// as stored.
        /// </summary>
        public void SetCommandParameters(IDbCommand command, int rowNum)
        {
            for (var i = 0; i < _mapper.DbColumnNames.Count; i++)
            {
                var value = Columns[i][rowNum];
                if (value is double || value is float)
                {
                    var dValue = Convert.ToDouble(value);
                    if (double.IsNaN(dValue))
                        ((IDbDataParameter)command.Parameters[i]).Value = DBNull.Value;
                    else if(double.IsPositiveInfinity(dValue))
                        ((IDbDataParameter)command.Parameters[i]).Value = 1e12;
                    else if (double.IsNegativeInfinity(dValue))
                        ((IDbDataParameter)command.Parameters[i]).Value = -1e12;
                    else
                        ((IDbDataParameter)command.Parameters[i]).Value = Columns[i][rowNum];
                }
                else
                    ((IDbDataParameter)command.Parameters[i]).Value = Columns[i][rowNum];
            }
        }

        /// <summary>
        /// Writes the timestamp with up to seven fraction digits and trailing zeros omitted, then
        /// each extra argument, each followed by the separator, then the cells of row 0 through
        /// WriteCsvRow. No line break is written, and the line ends with a separator.
        /// </summary>
        public void WriteCsvRow(StreamWriter writer, string separator, DateTime timestamp, object[] args)
        {
            writer.Write("{0}{1}", timestamp.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF"), separator);
            if (args != null)
                foreach (var arg in args)
                {
                    writer.Write("{0}{1}", arg, separator);
                }

            WriteCsvRow(writer, 0, separator);
        }

        /// <summary>
        /// Maps a monitor type to a sub-decoder name. Unknown and XTrigger give null, and any value
        /// not listed throws.
        /// </summary>
        public static string GetSubDecoderName(MonitorTypes monitorTypes)
        {
            switch (monitorTypes)
            {
                case MonitorTypes.Cycle:
                case MonitorTypes.Signal:
                case MonitorTypes.Trend:
                case MonitorTypes.Timer:
                case MonitorTypes.Block:
                case MonitorTypes.System:
                case MonitorTypes.SmallSignalsV:
                case MonitorTypes.SmallSignalsI:
                case MonitorTypes.HyperTransient:
                case MonitorTypes.OscillationPhasor:
                case MonitorTypes.SynchroPhasor: return "Dip";
                case MonitorTypes.Spike: return "Spike";
                case MonitorTypes.ThreePhase:
                case MonitorTypes.MainsSignalling: return "ThreePhase";
                case MonitorTypes.Unknown:
                case MonitorTypes.XTrigger: return null;
                case MonitorTypes.DigitalIO:
                case MonitorTypes.BlockHarm: return "DititalIO";
                case MonitorTypes.RapidVoltageChange: return "RapidVoltageChange";
            }
            throw new Exception("Unknown event type: " + monitorTypes);
        }

        public void WriteCsvHeader(TextWriter writer, string separator)
        {
            // Sorts names by column index so the header lines up with WriteCsvRow, which writes
            // cells in Columns order.
            var listOfKeyValuePairs = ColumnLookup.ToList();

            listOfKeyValuePairs.Sort((x, y) => x.Value.CompareTo(y.Value));

            writer.WriteLine(listOfKeyValuePairs.Select(x => x.Key).Concat(separator));
        }
        
        /// <summary>
        /// Writes every column's value for the row, each followed by the separator, with no line
        /// break; a null cell is written as empty text.
        /// </summary>
        public void WriteCsvRow(TextWriter writer, int rowNum, string separator)
        {
            for (var columnIndex = 0; columnIndex < Columns.Count; columnIndex++)
            {
                writer.Write("{0}{1}", Columns[columnIndex][rowNum], separator);
            }
        }

        /// <summary>
        /// Writes a header of names followed by one line per row, both in the lookup's enumeration
        /// order so each value sits under its name. Nulls print as [NULL], and every value ends
        /// with a comma.
        /// </summary>
        public override string ToString()
        {
            var ret = new StringBuilder();
            foreach (var storeNameKeyValue in ColumnLookup) ret.Append(storeNameKeyValue.Key + ",");
            ret.AppendLine("");
            for (var i = 0; i < NumRows; i++)
            {
                foreach (var storeNameKeyValue in ColumnLookup)
                {
                    var col = Columns[storeNameKeyValue.Value];
                    var colVal = col[i];
                    if (colVal == null)
                        ret.Append("[NULL],");
                    else if (colVal is string)
                        ret.Append(colVal + ",");
                    else
                        ret.Append(colVal + ",");
                }
                ret.AppendLine("");
            }
            return ret.ToString();
        }
    }
}
