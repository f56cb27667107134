/*
 * Holds one segment's harmonic and interharmonic measurements as lists of columns, where row r of
 * each column belongs to the same harmonic, and uses name-to-index dictionaries to find a column
 * by field name. GetHarms builds [harmonic][field] arrays for the four fields of one quantity,
 * while GetAllData and WriteCsvRows flatten the rows in a decoder's field order. ApplyDownloadMask
 * deletes rows from every column in place, so later reads see shorter columns. The lookups must be
 * set, by CreateColumnFieldLookup or by deserialization, before GetHarms runs. JSON goes through a
 * converter that uses one fixed property order and records each column's element type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts.DataTables
{
    /// <summary>
    /// Harmonic rows stored column-wise: each inner list is a column, and the lookups map field
    /// names to column indexes.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(HarmonicsDataTransferConverterNewton))]
    public class HarmonicsDataTransfer
    {
        public DateTime Timestamp;
        public int MeterPointID;
        public int SegmentID;
        public int NumVoltageFields;
        public bool HasCurrentData;
        /// <summary>
        /// Each inner list is one column, and its position is the index stored in
        /// ColumnFieldLookup; ApplyDownloadMask deletes by row index from every column, which keeps
        /// rows aligned only while all columns hold one entry per harmonic row.
        /// </summary>
        public List<List<object>> HarmColumnData = new List<List<object>>();
        public List<List<object>> InterHarmColumnData = new List<List<object>>();
        /// <summary>
        /// Maps a field name to an index into HarmColumnData; GetHarms throws when this is null,
        /// while GetAllData treats null as no columns at all.
        /// </summary>
        public Dictionary<string, int> ColumnFieldLookup;
        /// <summary>
        /// Maps a field name to an index into InterHarmColumnData, and is used by GetHarms when
        /// interHarmonics is true.
        /// </summary>
        public Dictionary<string, int> InterHarmColumnFieldLookup;
        public string DecoderID;

        public HarmonicsDataTransfer() { }

        /// <summary>
        /// Harmonic and interharmonic columns follow the decoder's field order.
        /// </summary>
        public void CreateColumnFieldLookup(BlobDecoder decoder)
        {
            // Both lookups come from the same decoder method, so harmonic and interharmonic
            // columns are found by the same field names.
            ColumnFieldLookup = decoder.GetSourceFieldLookup();
            InterHarmColumnFieldLookup = decoder.GetSourceFieldLookup();
        }

        /// <summary>
        /// The harmonic rows as [row][field], fields in the decoder's SourceFieldNames order (null for a
        /// field without a column).
        /// </summary>
        /// <summary>
        /// One CSV line per harmonic row: the timestamp, the given meta values, the four voltage and four
        /// current angles of that harmonic (empty when unknown), then the decoded fields in the decoder's order.
        /// </summary>
        public void WriteCsvRows(StreamWriter writer, BlobDecoder decoder, DateTime timestamp, object[] metaData, HarmonicsAngles angles)
        {
            // The rows come back already padded: a field without a column, or a column shorter
            // than the longest one, gives null cells.
            var data = GetAllData(decoder);
            for (var row = 0; row < data.Length; row++)
            {
                // Each line holds the timestamp, every metaData value, 4 voltage angles, 4 current
                // angles, then data[row]; metaData must not be null because AddRange rejects null.
                var cells = new List<object> { timestamp };
                cells.AddRange(metaData);
                // Angles are indexed [channel][row]. A cell falls back to null when the angles
                // object, its channel or its row is missing, so each line has eight angle cells.
                // Example: VAngles with three channels gives an empty fourth voltage cell.
                for (var ch = 0; ch < 4; ch++)
                    cells.Add(angles?.VAngles != null && ch < angles.VAngles.Length && angles.VAngles[ch] != null && row < angles.VAngles[ch].Length ? angles.VAngles[ch][row] : (object)null);
                for (var ch = 0; ch < 4; ch++)
                    cells.Add(angles?.IAngles != null && ch < angles.IAngles.Length && angles.IAngles[ch] != null && row < angles.IAngles[ch].Length ? angles.IAngles[ch][row] : (object)null);
                cells.AddRange(data[row]);
                // Convert.ToString turns null into an empty string and formats numbers and the
                // timestamp with the invariant culture, so decimal points are dots; the cells are
                // joined with plain commas and no quoting.
                writer.WriteLine(string.Join(",", cells.Select(x => Convert.ToString(x, System.Globalization.CultureInfo.InvariantCulture))));
            }
        }

        public object[][] GetAllData(BlobDecoder decoder)
        {
            // Each decoder field gets one output position, in SourceFieldNames order, whether or
            // not data exists for it.
            var fields = decoder.SourceFieldNames;
            // A field maps to null when the lookup is null, the name is absent, or the index is at
            // or past HarmColumnData.Count.
            var columns = fields.Select(x => ColumnFieldLookup != null && ColumnFieldLookup.TryGetValue(x, out var col) && col < HarmColumnData.Count ? HarmColumnData[col] : null).ToArray();
            // The row count is the length of the longest column found; DefaultIfEmpty(0) makes it
            // zero when no field has a column, which gives an empty array. Example: columns of 3
            // and 2 entries give 3 rows.
            var rows = columns.Where(x => x != null).Select(x => x.Count).DefaultIfEmpty(0).Max();
            var data = new object[rows][];
            for (var row = 0; row < rows; row++)
            {
                data[row] = new object[fields.Count];
                for (var field = 0; field < fields.Count; field++)
                {
                    // Shorter or missing columns pad with null, so every row has exactly
                    // fields.Count cells; in the example above the third row holds null for the
                    // 2-entry column.
                    data[row][field] = columns[field] != null && row < columns[field].Count ? columns[field][row] : null;
                }
            }
            return data;
        }

        /// <summary>
        /// Like the wrappers below, this passes a base field name to GetHarms, which expands it
        /// into four per-field names through Constants.PQFields.GetFieldName; T is the element type
        /// the caller wants back.
        /// </summary>
        public T[][] VRms<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("VRms", interHarmonics);
        }

        public T[][] VPercentageDeclared<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("VPercentageDeclared", interHarmonics);
        }

        public T[][] VPercentageFund<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("VPercentageFund", interHarmonics);
        }

        public T[][] IPercentageFund<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("IPercentageFund", interHarmonics);
        }

        public T[][] IRms<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("IRms", interHarmonics);
        }
        
        public T[][] P<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("P", interHarmonics);
        }

        public T[][] Q<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("Q", interHarmonics);
        }

        public T[][] S<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("S", interHarmonics);
        }

        public T[][] PowerAngle<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("PowerAngle", interHarmonics);
        }

        /// <summary>
        /// Returns [harmonic][field] for 64 harmonics and 4 fields; every column used needs at
        /// least 64 rows or an ArgumentOutOfRangeException is thrown.
        /// </summary>
        private T[][] GetHarms<T>(string fieldName, bool interHarmonics)
        {
            // The flag picks both the lookup and the matching column list, HarmColumnData or
            // InterHarmColumnData.
            var fields = interHarmonics ? InterHarmColumnFieldLookup : ColumnFieldLookup;
            if (fields == null)
            {
                throw new Exception("ColumnFieldLookup/InterHarmColumnFieldLookup may not be null");
            }
            // The shape is fixed at 64 harmonic rows by 4 fields, whatever the columns hold; rows
            // past index 63 are ignored.
            var harms = new T[64][];
            var rowData = new List<object>[4];
            for (var fieldNum = 0; fieldNum < 4; fieldNum++)
            {
                // All four fields of the quantity must be in the lookup, and the first missing one
                // stops the call with an exception that names it.
                if (!fields.TryGetValue(Constants.PQFields.GetFieldName(fieldName, fieldNum), out var col))
                {
                    throw new Exception(string.Format("Unable to lookup {0} field {1}",
                        interHarmonics ? "InterHarmonic" : "Harmonic",
                        Constants.PQFields.GetFieldName(fieldName, fieldNum)));
                }
                if (interHarmonics)
                {
                    // An index outside the column list throws ArgumentOutOfRangeException from the
                    // list indexer.
                    rowData[fieldNum] = InterHarmColumnData[col];
                }
                else
                {
                    rowData[fieldNum] = HarmColumnData[col];
                }
            }
            for (var harmNum = 0; harmNum < 64; harmNum++)
            {
                harms[harmNum] = new T[4];
                for (var fieldNum = 0; fieldNum < 4; fieldNum++)
                {
                    // Row harmNum of a column fills harmonic slot harmNum, so the row position
                    // decides the harmonic order of the result.
                    object val = rowData[fieldNum][harmNum];
                    // Values deserialized from JSON may be long or double, so they are converted
                    // by invariant culture when they are not already T.
                    if (val is T)
                    {
                        harms[harmNum][fieldNum] = (T)val;
                    }
                    else
                    {
                        // Convert.ChangeType converts IConvertible values; a null cell throws for
                        // a value-type T, and so does a value that cannot be converted.
                        harms[harmNum][fieldNum] = (T)Convert.ChangeType(val, typeof(T), CultureInfo.InvariantCulture);
                    }
                }
            }
            return harms;
        }

        /// <summary>
        /// Removes, in place, every row whose values do not exceed the mask limits. Returns without
        /// change if any required column is missing.
        /// </summary>
        public void ApplyDownloadMask(HarmonicMask mask,
            Dictionary<string, int> columnFieldLookup,
            Dictionary<string, int> interHarmColumnFieldLookup)
        {
            // Nothing is removed when there is no mask, no harmonic rows or no voltage limit
            // table, and returning here also skips the interharmonic pass.
            if (mask == null
                || HarmColumnData.Count == 0
                || mask.VoltageHarmLimit == null)
            {
                return;
            }
            if (!columnFieldLookup.TryGetValue("HarmonicNumber",
                out var harmonicNumberColumnIndex))
            {
                return; //We only need to point at 1 column data to test for the existence of harmonics and get the number of harmonics, it doesn't matter which column we use
            }
            // The loop length comes from this column, so the other columns are read by the same
            // row index and must be at least as long.
            var harmNums = HarmColumnData[harmonicNumberColumnIndex];
            var vpcVals = new List<object>[4];
            var ipcVals = new List<object>[4];
            // Set when any IRms field is found; current limits are applied only if the mask also
            // has a CurrentHarmLimit table.
            var applyCurrent = false;
            for (var fieldNum = 0; fieldNum < 4; fieldNum++)
            {
                // A missing voltage percentage field for any of the four fields ends the whole
                // method and leaves both tables untouched.
                if (!columnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("VPercentageDeclared", fieldNum), out var volCol))
                {
                    return;
                }
                vpcVals[fieldNum] = HarmColumnData[volCol];
                if (columnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("IRms", fieldNum), out var curCol))
                {
                    ipcVals[fieldNum] = HarmColumnData[curCol];
                    applyCurrent = true;
                }
            }
            applyCurrent &= mask.CurrentHarmLimit != null;
            // This writes into the caller's mask. Percentages are not negative, so harmonic 0
            // always exceeds -1 and is never removed.
            mask.VoltageHarmLimit[0] = -1; //Make sure that the dominant frequency harmonic is never removed
            // Walks backwards so that RemoveAt does not shift rows that have not been checked yet.
            for (var row = harmNums.Count - 1; row >= 0; row--)
            {
                // The harmonic number held in the cell selects the limit entry, so limits are
                // indexed by harmonic order and not by row position.
                var harm = Convert.ToInt32(harmNums[row]);
                // Harmonics beyond either limit table are kept.
                if (harm >= mask.VoltageHarmLimit.Length
                    || (mask.CurrentHarmLimit != null && harm >= mask.CurrentHarmLimit.Length))
                {
                    continue;
                }
                var thisRowOk = true;
                // The loop stops at the first field over its limit. Example: a limit of 2.0 for
                // harmonic 5 with voltage values 1.5, 1.8, 0.9 and 2.0 leaves the row ok, because
                // the test is strict, so the row is removed; one value of 2.1 keeps it.
                for (var fieldNum = 0; fieldNum < 4 && thisRowOk; fieldNum++)
                {
                    if (Convert.ToSingle(vpcVals[fieldNum][row]) > mask.VoltageHarmLimit[harm])
                    {
                        thisRowOk = false;
                    }
                    else if (applyCurrent
                        && Convert.ToSingle(ipcVals[fieldNum][row]) > mask.CurrentHarmLimit[harm])
                    {
                        thisRowOk = false;
                    }
                }
                // A row with any value over its limit is kept.
                if (!thisRowOk)
                {
                    continue;
                }
                // This harmonic is downloaded to the customer and can be removed
                for (var i = 0; i < HarmColumnData.Count; i++)
                {
                    // Deleting from every column keeps the rows aligned; harmNums is one of these
                    // columns and shrinks with them.
                    HarmColumnData[i].RemoveAt(row);
                }
            }
            // The interharmonic pass reuses applyCurrent from the harmonic pass.
            if (!interHarmColumnFieldLookup.TryGetValue("HarmonicNumber",
                out harmonicNumberColumnIndex))
            {
                return; //We only need to point at 1 column data to test for the existence of harmonics and get the number of harmonics, it doesn't matter which column we use
            }
            harmNums = InterHarmColumnData[harmonicNumberColumnIndex];
            // The harmonic pass is repeated with the interharmonic lookup and columns; a missing
            // voltage field here ends the method with the interharmonics unchanged.
            for (var fieldNum = 0; fieldNum < 4; fieldNum++)
            {
                if (!interHarmColumnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("VPercentageDeclared", fieldNum), out var volCol))
                {
                    return;
                }
                vpcVals[fieldNum] = InterHarmColumnData[volCol];
                if (interHarmColumnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("IRms", fieldNum), out var curCol))
                {
                    ipcVals[fieldNum] = InterHarmColumnData[curCol];
                }
                else
                {
                    // A single missing interharmonic IRms field turns current checks off for the
                    // whole interharmonic pass, even if the harmonic pass used them.
                    applyCurrent = false;
                }
            }
            // Interharmonics use a single limit for all orders rather than per-harmonic limits.
            for (var row = harmNums.Count - 1; row >= 0; row--)
            {
                // Each row is tested against VoltageInterHarmLimit and, while applyCurrent holds,
                // CurrentInterHarmLimit; a row with all values at or below them is removed from
                // every interharmonic column.
                var thisRowOk = true;
                for (var fieldNum = 0; fieldNum < 4 && thisRowOk; fieldNum++)
                {
                    if (Convert.ToSingle(vpcVals[fieldNum][row]) > mask.VoltageInterHarmLimit)
                    {
                        thisRowOk = false;
                    }
                    else if (applyCurrent
                        && Convert.ToSingle(ipcVals[fieldNum][row]) > mask.CurrentInterHarmLimit)
                    {
                        thisRowOk = false;
                    }
                }
                if (!thisRowOk)
                {
                    continue;
                }
                // This harmonic is downloaded to the customer and can be removed
                for (var i = 0; i < InterHarmColumnData.Count; i++)
                {
                    InterHarmColumnData[i].RemoveAt(row);
                }
            }
        }
    }

    /// <summary>
    /// Fixed property order: the reader requires exactly the order WriteJson emits and throws on
    /// any deviation.
    /// </summary>
    public class HarmonicsDataTransferConverterNewton : JsonConverter<HarmonicsDataTransfer>
    {
        /// <summary>
        /// A shared instance that callers can hand to a serializer; the converter keeps no fields
        /// of its own.
        /// </summary>
        public static readonly HarmonicsDataTransferConverterNewton Instance = new HarmonicsDataTransferConverterNewton();

        /// <summary>
        /// Reads Timestamp, MeterPointID, SegmentID, NumVoltageFields, HasCurrentData, DecoderID,
        /// ColumnFieldLookup, InterHarmColumnFieldLookup, harmTypes, HarmColumnData0 onward,
        /// interHarmTypes and InterHarmColumnData0 onward, then the closing brace. Each step
        /// advances the reader itself, so it starts on StartObject and ends on EndObject.
        /// </summary>
        public override HarmonicsDataTransfer ReadJson(JsonReader reader, Type objectType, HarmonicsDataTransfer existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null yields a null transfer without reading any further tokens.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            // If an existing instance is given, it is filled in place.
            var result = hasExistingValue ? existingValue : new HarmonicsDataTransfer();
            if (reader.TokenType != JsonToken.StartObject)
            {
                throw new Exception($"Unexpected token type {reader.TokenType} - expected StartObject");
            }
            result.Timestamp = ReadProperty<DateTime>(reader, serializer, "Timestamp");
            result.MeterPointID = ReadProperty<int>(reader, serializer, "MeterPointID");
            result.SegmentID = ReadProperty<int>(reader, serializer, "SegmentID");
            result.NumVoltageFields = ReadProperty<int>(reader, serializer, "NumVoltageFields");
            result.HasCurrentData = ReadProperty<bool>(reader, serializer, "HasCurrentData");
            result.DecoderID = ReadProperty<string>(reader, serializer, "DecoderID");
            result.ColumnFieldLookup = ReadProperty<Dictionary<string, int>>(reader, serializer, "ColumnFieldLookup");
            result.InterHarmColumnFieldLookup = ReadProperty<Dictionary<string, int>>(reader, serializer, "InterHarmColumnFieldLookup");

            // The columns are replaced even on an existing instance, so old data never mixes with
            // the data read here.
            result.HarmColumnData = new List<List<object>>();
            // The type list carries each column's element type so numbers come back typed rather
            // than as long or double; the column count equals the number of types.
            var types = ReadProperty<string[]>(reader, serializer, "harmTypes");
            // A null or empty type list means no HarmColumnData properties follow, which is what
            // WriteJson writes for a null or empty column list; either way the result gets an
            // empty list.
            if (types != null && types.Length > 0)
            {
                int i = 0;
                foreach (var typeName in types)
                {
                    Type t = ResolveColumnListType(typeName);
                    if (!reader.Read()) { throw new Exception("Unexpected end of stream"); }
                    if (reader.TokenType != JsonToken.PropertyName) { throw new Exception($"Unexpected token type {reader.TokenType} - expected PropertyName"); }
                    // Column properties are numbered from 0 and must follow one another; the type
                    // list fixes how many are read.
                    if (reader.Value.ToString() != "HarmColumnData" + i)
                    {
                        throw new Exception($"Expected Property HarmColumnData{i}");
                    }
                    if (!reader.Read()) { throw new Exception("Unexpected end of stream"); }
                    // Untyped columns are read as List<object>, where Json.NET returns integers as
                    // long and reals as double.
                    if (t == typeof(List<object>)) {
                        result.HarmColumnData.Add(serializer.Deserialize<List<object>>(reader));
                    }
                    else
                    {
                        var col = new List<object>();
                        // The typed list, such as List<float>, is read first and its elements are
                        // copied into a List<object> as boxed values of that type, so GetHarms can
                        // cast them directly.
                        col.AddRange(((System.Collections.IEnumerable)serializer.Deserialize(reader, t)).Cast<object>());
                        result.HarmColumnData.Add(col);
                    }
                    i++;
                }
            }
            result.InterHarmColumnData = new List<List<object>>();
            types = ReadProperty<string[]>(reader, serializer, "interHarmTypes");
            if (types != null && types.Length > 0)
            {
                int i = 0;
                foreach (var typeName in types)
                {
                    Type t = ResolveColumnListType(typeName);
                    if (!reader.Read()) { throw new Exception("Unexpected end of stream"); }
                    if (reader.TokenType != JsonToken.PropertyName) { throw new Exception($"Unexpected token type {reader.TokenType} - expected PropertyName"); }
                    if (reader.Value.ToString() != "InterHarmColumnData" + i)
                    {
                        throw new Exception($"Expected Property InterHarmColumnData{i}");
                    }
                    if (!reader.Read()) { throw new Exception("Unexpected end of stream"); }
                    if (t == typeof(List<object>))
                    {
                        result.InterHarmColumnData.Add(serializer.Deserialize<List<object>>(reader));
                    }
                    else
                    {
                        var col = new List<object>();
                        col.AddRange(((System.Collections.IEnumerable)serializer.Deserialize(reader, t)).Cast<object>());
                        result.InterHarmColumnData.Add(col);
                    }
                    i++;
                }
            }
            // After the last column the next token must close the object, so any extra property is
            // rejected.
            if (!reader.Read())
            {
                throw new Exception("Unexpected end of stream");
            }
            if (reader.TokenType != JsonToken.EndObject)
            {
                throw new Exception($"Unexpected token type {reader.TokenType} - expected EndObject");
            }
            return result;
        }

        /// <summary>
        /// Returns the element type to record for a column, or null to write it untyped. Example:
        /// [1.5, 2.5] gives System.Double; [1.5, null] gives null because List&lt;double&gt; cannot
        /// hold null; ["a", null] stays String. An empty or all-null column is untyped.
        /// </summary>
        private static Type ColumnType(List<object> column)
        {
            var t = column.FirstOrDefault(y => y != null)?.GetType();
            return t != null && t.IsValueType && column.Contains(null) ? null : t;
        }

        private static Type ResolveColumnListType(string typeName)
        {
            // Only string and IConvertible value types are honoured; anything else, or an
            // unresolvable name, falls back to an untyped list.
            Type t = typeName == null ? null : Type.GetType(typeName);
            // Type.GetType with a name that has no assembly searches only the calling assembly and
            // the core library, so names of other types also fall back to an untyped list.
            if (t == null
                || !(t == typeof(string) || (t.IsValueType && typeof(IConvertible).IsAssignableFrom(t))))
            {
                return typeof(List<object>);
            }
            // Example: "System.Single" becomes List<float>.
            return typeof(List<>).MakeGenericType(t);
        }

        /// <summary>
        /// The next token must be the named property. The method then moves onto its value and
        /// deserializes it, which leaves the reader on the value's last token, ready for the next
        /// call.
        /// </summary>
        private T ReadProperty<T>(JsonReader reader, JsonSerializer serializer, string propertyName)
        {
            if (!reader.Read())
            {
                throw new Exception("Unexpected end of stream");
            }
            if (reader.TokenType != JsonToken.PropertyName)
            {
                throw new Exception($"Unexpected token type {reader.TokenType} - expected PropertyName");
            }
            if (reader.Value.ToString() != propertyName)
            {
                throw new Exception("Expected Property " + propertyName);
            }
            if (!reader.Read()) {
                throw new Exception("Unexpected end of stream");
            }
            return serializer.Deserialize<T>(reader);
        }

        public override void WriteJson(JsonWriter writer, HarmonicsDataTransfer value, JsonSerializer serializer)
        {
            // Writes the fixed order that ReadJson requires; the single spaces between properties
            // are only whitespace and do not change the JSON content.
            writer.WriteStartObject();
            writer.WritePropertyName("Timestamp");
            serializer.Serialize(writer, value.Timestamp);
            writer.WriteWhitespace(" ");
            writer.WritePropertyName("MeterPointID");
            serializer.Serialize(writer, value.MeterPointID);
            writer.WriteWhitespace(" ");
            writer.WritePropertyName("SegmentID");
            serializer.Serialize(writer, value.SegmentID);
            writer.WriteWhitespace(" ");
            writer.WritePropertyName("NumVoltageFields");
            serializer.Serialize(writer, value.NumVoltageFields);
            writer.WriteWhitespace(" ");
            writer.WritePropertyName("HasCurrentData");
            serializer.Serialize(writer, value.HasCurrentData);
            writer.WriteWhitespace(" ");
            writer.WritePropertyName("DecoderID");
            serializer.Serialize(writer, value.DecoderID);
            writer.WriteWhitespace(" ");
            writer.WritePropertyName("ColumnFieldLookup");
            serializer.Serialize(writer, value.ColumnFieldLookup);
            writer.WriteWhitespace(" ");
            writer.WritePropertyName("InterHarmColumnFieldLookup");
            serializer.Serialize(writer, value.InterHarmColumnFieldLookup);
            writer.WriteWhitespace(" ");
            // A column's type is taken from its first non-null value, so mixed-type columns are
            // forced to that type when written. A value-type column holding a null is untyped.
            var types = value.HarmColumnData?.Select(ColumnType)?.ToArray();
            // Type names are FullName values, or null for untyped columns, and the reader turns
            // null or unresolvable names into untyped lists. A null column list writes a null type
            // list and no column properties.
            var typeNames = types?.Select(x => x?.FullName)?.ToArray();
            writer.WritePropertyName("harmTypes");
            serializer.Serialize(writer, typeNames);
            writer.WriteWhitespace(" ");
            if (types != null
                && types.Length > 0)
            {
                int columnIndex = 0;
                foreach (var column in value.HarmColumnData)
                {
                    writer.WritePropertyName("HarmColumnData" + columnIndex);
                    // Untyped columns are written as they are.
                    if (types[columnIndex] == null)
                    {
                        serializer.Serialize(writer, column);
                    }
                    else
                    {
                        // Adding an item of a different type to the typed list throws
                        // ArgumentException.
                        var vals = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(types[columnIndex]), column.Count);
                        // Items are added in column order, so row positions survive the copy into
                        // the typed list.
                        foreach (var item in column)
                        {
                            vals.Add(item);
                        }
                        serializer.Serialize(writer, vals);
                    }
                    writer.WriteWhitespace(" ");
                    columnIndex++;
                }
            }
            // The interharmonic columns follow with the same scheme, under interHarmTypes and
            // InterHarmColumnData0 onward.
            types = value.InterHarmColumnData?.Select(ColumnType)?.ToArray();
            typeNames = types?.Select(x => x?.FullName)?.ToArray();
            writer.WritePropertyName("interHarmTypes");
            serializer.Serialize(writer, typeNames);
            writer.WriteWhitespace(" ");
            if (types != null
                && types.Length > 0)
            {
                int columnIndex = 0;
                foreach (var column in value.InterHarmColumnData)
                {
                    writer.WritePropertyName("InterHarmColumnData" + columnIndex);
                    if (types[columnIndex] == null)
                    {
                        serializer.Serialize(writer, column);
                    }
                    else
                    {
                        var vals = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(types[columnIndex]), column.Count);
                        foreach (var item in column)
                        {
                            vals.Add(item);
                        }
                        serializer.Serialize(writer, vals);
                    }
                    writer.WriteWhitespace(" ");
                    columnIndex++;
                }
            }
            // ReadJson checks for this closing token right after the last interharmonic column.
            writer.WriteEndObject();
        }
    }
}
