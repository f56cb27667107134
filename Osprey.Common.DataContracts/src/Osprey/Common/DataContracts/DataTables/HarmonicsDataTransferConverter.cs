using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Osprey.Common.DataContracts.DataTables
{
    /// <summary>
    /// System.Text.Json counterpart of HarmonicsDataTransferConverterNewton, with the same layout: the
    /// scalar fields, then "harmTypes" and one "HarmColumnData{i}" per column, then "interHarmTypes" and
    /// "InterHarmColumnData{i}". The type names keep column values typed (float, int, ...) across JSON.
    /// </summary>
    public class HarmonicsDataTransferConverter : JsonConverter<HarmonicsDataTransfer>
    {
        public static readonly HarmonicsDataTransferConverter Instance = new HarmonicsDataTransferConverter();

        public override HarmonicsDataTransfer Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException($"Unexpected token type {reader.TokenType} - expected StartObject");
            }
            var result = new HarmonicsDataTransfer();
            string[] harmTypes = null, interHarmTypes = null;
            while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName)
            {
                var name = reader.GetString();
                // Moves to the value token. Deserialize consumes the whole value, so the next Read
                // lands on the following property.
                reader.Read();
                switch (name)
                {
                    case "Timestamp": result.Timestamp = JsonSerializer.Deserialize<DateTime>(ref reader, options); break;
                    case "MeterPointID": result.MeterPointID = reader.GetInt32(); break;
                    case "SegmentID": result.SegmentID = reader.GetInt32(); break;
                    case "NumVoltageFields": result.NumVoltageFields = reader.GetInt32(); break;
                    case "HasCurrentData": result.HasCurrentData = reader.GetBoolean(); break;
                    case "DecoderID": result.DecoderID = reader.TokenType == JsonTokenType.Null ? null : reader.GetString(); break;
                    case "ColumnFieldLookup": result.ColumnFieldLookup = JsonSerializer.Deserialize<Dictionary<string, int>>(ref reader, options); break;
                    case "InterHarmColumnFieldLookup": result.InterHarmColumnFieldLookup = JsonSerializer.Deserialize<Dictionary<string, int>>(ref reader, options); break;
                    case "harmTypes": harmTypes = JsonSerializer.Deserialize<string[]>(ref reader, options); break;
                    case "interHarmTypes": interHarmTypes = JsonSerializer.Deserialize<string[]>(ref reader, options); break;
                    default:
                        // "InterHarmColumnData" does not start with "HarmColumnData", so the order
                        // of these two checks does not matter.
                        if (name.StartsWith("HarmColumnData"))
                        {
                            // The column's slot is the count of columns already read, not the
                            // number in the property name, so columns must arrive in order and
                            // after their types array. If they come first, the types are still
                            // null and the column is read untyped.
                            result.HarmColumnData.Add(ReadColumn(ref reader, harmTypes, result.HarmColumnData.Count, options));
                        }
                        else if (name.StartsWith("InterHarmColumnData"))
                        {
                            result.InterHarmColumnData.Add(ReadColumn(ref reader, interHarmTypes, result.InterHarmColumnData.Count, options));
                        }
                        else
                        {
                            throw new JsonException($"Unexpected property {name}");
                        }
                        break;
                }
            }
            // The loop ends at the first token that is not a property name, which must be the
            // object's end.
            if (reader.TokenType != JsonTokenType.EndObject)
            {
                throw new JsonException($"Unexpected token type {reader.TokenType} - expected EndObject");
            }
            return result;
        }

        private static List<object> ReadColumn(ref Utf8JsonReader reader, string[] typeNames, int index, JsonSerializerOptions options)
        {
            // Only string and IConvertible value types are honoured, as in the Newtonsoft converter;
            // anything else falls back to an untyped list.
            var typeName = typeNames != null && index < typeNames.Length ? typeNames[index] : null;
            // Type.GetType resolves a bare FullName only for core-library types and types in the
            // calling assembly. Any other name gives null and an untyped read.
            var t = typeName == null ? null : Type.GetType(typeName);
            if (t == null || !(t == typeof(string) || (t.IsValueType && typeof(IConvertible).IsAssignableFrom(t))))
            {
                // With default options the items come back as JsonElement, not as their original
                // CLR types.
                return JsonSerializer.Deserialize<List<object>>(ref reader, options);
            }
            var values = (IEnumerable)JsonSerializer.Deserialize(ref reader, typeof(List<>).MakeGenericType(t), options);
            // A JSON null column stays null.
            return values?.Cast<object>().ToList();
        }

        public override void Write(Utf8JsonWriter writer, HarmonicsDataTransfer value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Timestamp");
            JsonSerializer.Serialize(writer, value.Timestamp, options);
            writer.WriteNumber("MeterPointID", value.MeterPointID);
            writer.WriteNumber("SegmentID", value.SegmentID);
            writer.WriteNumber("NumVoltageFields", value.NumVoltageFields);
            writer.WriteBoolean("HasCurrentData", value.HasCurrentData);
            // A null DecoderID is written as JSON null, which Read maps back to null.
            writer.WriteString("DecoderID", value.DecoderID);
            writer.WritePropertyName("ColumnFieldLookup");
            JsonSerializer.Serialize(writer, value.ColumnFieldLookup, options);
            writer.WritePropertyName("InterHarmColumnFieldLookup");
            JsonSerializer.Serialize(writer, value.InterHarmColumnFieldLookup, options);
            WriteColumns(writer, "harmTypes", "HarmColumnData", value.HarmColumnData, options);
            WriteColumns(writer, "interHarmTypes", "InterHarmColumnData", value.InterHarmColumnData, options);
            writer.WriteEndObject();
        }

        private static void WriteColumns(Utf8JsonWriter writer, string typesName, string columnName, List<List<object>> columns, JsonSerializerOptions options)
        {
            // A column's type is taken from its first non-null value; a value-type column holding a
            // null is written untyped, as a typed list cannot hold it.
            var types = columns?.Select(x => x.FirstOrDefault(y => y != null)?.GetType())
                .Select((t, i) => t != null && t.IsValueType && columns[i].Contains(null) ? null : t).ToArray();
            writer.WritePropertyName(typesName);
            // Null columns write null types and no column properties, so a read adds no columns.
            JsonSerializer.Serialize(writer, types?.Select(x => x?.FullName).ToArray(), options);
            if (types == null)
            {
                return;
            }
            for (var i = 0; i < types.Length; i++)
            {
                // Names run HarmColumnData0, HarmColumnData1 and so on, matching the order Read
                // relies on.
                writer.WritePropertyName(columnName + i);
                if (types[i] == null)
                {
                    JsonSerializer.Serialize(writer, columns[i], options);
                    continue;
                }
                // Every non-null value must have the first value's type. A column mixing int and
                // double makes Add throw.
                var vals = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(types[i]), columns[i].Count);
                foreach (var item in columns[i])
                {
                    vals.Add(item);
                }
                JsonSerializer.Serialize(writer, vals, vals.GetType(), options);
            }
        }
    }
}
