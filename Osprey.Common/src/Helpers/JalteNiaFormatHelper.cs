using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Data;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.Helpers;

/// <summary>
/// JalteNia Format helper class for formatted serializing data
/// </summary>
public static class JalteNiaFormatHelper
{
    /// <summary>
    /// All framing in this class depends on this size; the writer and the reader must use the same
    /// value or blocks will be misaligned.
    /// </summary>
    private static int BlockLength = 256;


    /// <summary>
    /// Serialized a generic type to an encoded stream, for communications exchange
    /// </summary>
    /// <typeparam name="T">Any generic type</typeparam>
    /// <param name="stream">The data stream</param>
    /// <param name="graph"></param>
    public static void Serialize<T>(Stream stream, T graph)
    {
        // Serialize to a base64 string
        string jsonString = JsonSerializer.Serialize<T>(graph);
        // The JSON is base64-encoded, so the payload holds only base64 characters and can never
        // contain the tab, newline or form feed bytes used for padding and block endings.
        string message = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonString));

        // Get bytes from string 
        byte[] data = Encoding.UTF8.GetBytes(message);

        // Get lengths
        int chunkLength = BlockLength - 1;
        // The payload part of each block plus its padding ends at this index, which leaves the
        // last byte of the 256-byte block for the terminator.
        int lastPrintableCharacter = chunkLength - 1; // The cr/crlfs
        byte[] nl = [0x0A]; // newline
        byte[] cr = [0x09]; // tabs
        byte[] ff = [0x0C]; // form feed
        // Index of the final chunk, counted from zero. Example: 600 bytes with a 255-byte chunk
        // gives ceiling(2.35) = 3 chunks, so the index is 2 and only the third chunk ends in a
        // form feed.
        decimal chunks = (Math.Ceiling((decimal)data.Length / (decimal)chunkLength) - 1); // Last chunk loops around, -1 is for the calculations

        // Start chunk loop 0
        int i = 0;
        // Every block written is exactly BlockLength bytes: up to 255 data bytes, then tab
        // padding, then one newline or form feed. The reader depends on this fixed size.
        foreach (var chunk in Enumerable.Range(0, (data.Length + chunkLength - 1) / chunkLength).Select(c => data.Skip(c * chunkLength).Take(chunkLength).ToArray()))
        {
            // Write the data chunk
            stream.Write(chunk, 0, chunk.Length);
            // pad
            for (int k = chunk.Length; k <= lastPrintableCharacter; k++)
            {
                // A short last chunk is padded with tabs so that its terminator still lands on the
                // final byte of the block.
                stream.Write(cr, 0, cr.Length);
            }
            // note, if i = chunk it wont write the boundary extra.
            stream.Write(i != chunks ? nl : ff, 0, 1);

            // End sequence
            i++;
        }

        // With no data bytes the loop never runs, so one all-padding block ending in a form feed
        // is written; otherwise the reader would wait for a terminator that never comes.
        if (i == 0)
        {
            for (int k = 0; k < lastPrintableCharacter; k++)
            {
                stream.Write(cr, 0, cr.Length);
            }
            stream.Write(ff, 0, ff.Length);
        }

        // flush
        stream.Flush();
    }

    /// <summary>
    /// Serialized a generic type to an encoded stream, for communications exchange
    /// </summary>
    /// <typeparam name="T">Any generic type</typeparam>
    /// <param name="stream">The data stream</param>
    /// <param name="graph"></param>
    /// <param name="cancellationToken"></param>
    public static void SerializeNext<T>(Stream stream, T graph, CancellationToken cancellationToken = default)
    {
        // A DataTable is sent as its XML schema plus its XML data, wrapped with version 2.0.0 so
        // the decoder's Major >= 2 check accepts it.
        if (typeof(T) == typeof(DataTable))
        {
            DataTableSchemaSerialized schemaSerialized = new()
            {
                RemotingVersion = new Version(2, 0, 0)
            };
            using (MemoryStream s = new MemoryStream())
            {
                // leaveOpen keeps the MemoryStream usable after the writer is disposed so that it
                // can be rewound and read back.
                using (StreamWriter sw = new StreamWriter(s, new UTF8Encoding(false), 1024, leaveOpen: true))
                {
                    ((DataTable)(object)graph).WriteXmlSchema(sw);
                    sw.Flush();
                }
                s.Position = 0;
                using (StreamReader sr = new StreamReader(s))
                {
                    schemaSerialized.XmlSchema = sr.ReadToEnd();
                }
            }
            using (MemoryStream s = new MemoryStream())
            {
                using (StreamWriter sw = new StreamWriter(s, new UTF8Encoding(false), 1024, leaveOpen: true))
                {
                    ((DataTable)(object)graph).WriteXml(sw);
                }
                s.Position = 0;
                using (StreamReader sr = new StreamReader(s))
                {
                    schemaSerialized.XmlDiffGram = sr.ReadToEnd();
                }
            }
            Serialize(stream, schemaSerialized);
            return;
        }
        // DBNull entries become null because JSON has no DBNull; the decoder turns nulls back into
        // DBNull.Value.
        if (typeof(T) == typeof(object[]))
        {
            object[] values = new object[((object[])(object)graph).Length];
            for (int i = 0; i < ((object[])(object)graph).Length; i++)
            {
                object? v = ((object[])(object)graph).GetValue(i);
                if (System.DBNull.Value.Equals(v))
                {
                    values[i] = null!;
                }
                else
                {
                    values[i] = v!;
                }
            }
            Serialize<ValueListSerialized>(stream, new ValueListSerialized(values));
            return;
        }
        // Any other type is wrapped as a single value.
        Serialize<ValueSerialized>(stream, new ValueSerialized(graph!));

    }

    /// <summary>
    /// Reads whole 256-byte blocks until one ends in a form feed. Data blocks end in a newline, and
    /// tab padding is kept, so the base64 text carries trailing tabs at the end of its last block.
    /// </summary>
    private static T? DeserializeNext<T>(Stream stream)
    {
        // Get lengths
        int chunkLength = BlockLength - 1;
        byte[] nl = [0x0A]; // newline
        byte[] cr = [0x09]; // tabs
        byte[] ff = [0x0C]; // form feed

        byte[]? serializedData = null;
        bool completed = false;

        // The end of stream is found by the first block read below (a read of 0 bytes), also for a
        // GZip stream: its base stream's position cannot tell, as the decompressor may hold the
        // whole compressed source in its buffer with messages still unread.

        using (MemoryStream ms = new())
        {
            while (!completed)
            {
                byte[] blockData = new byte[BlockLength];
                Span<byte> block = new(blockData);

                try
                {
                    // Read a block
                    for (int read = 0, n; read < blockData.Length; read += n)
                        if ((n = stream.Read(blockData, read, blockData.Length - read)) == 0) throw new EndOfStreamException();

                    // Check for EOL
                    if (blockData.Last() == nl[0])
                    {
                        ms.Write(blockData, 0, chunkLength);
                    }

                    // Check for Form Feed
                    if (blockData.Last() == ff[0])
                    {
                        ms.Write(blockData, 0, chunkLength);
                        ms.Flush();
                        serializedData = ms.ToArray();
                        completed = true;
                    }
                }
                catch (EndOfStreamException)
                {
                    // Re-throw end of stream exceptions, odds are we don't have the net to handle this.
                    // But otherwise there should be proper handling for each.
                    // IOException are also potentially generated by ReadExactly
                    throw;
                }
                // Don't handle any other exceptions, we want these errors to break and recover
            }
        }

        // We should have our serialized data stream at this point
        var dataString = Encoding.UTF8.GetString(serializedData!, 0, serializedData!.Length);
        // The decoder throws a FormatException if the base64 text is invalid.
        var data = Convert.FromBase64String(dataString);
        return JsonSerializer.Deserialize<T>(Encoding.UTF8.GetString(data, 0, data.Length))!;
    }

    /// <summary>
    /// Deserialize a bool
    /// </summary>
    /// <param name="stream">The data stream</param>
    /// <param name="cancellationToken"></param>
    /// <returns>A bool value</returns>
    public static bool DecodeBool(Stream stream, CancellationToken cancellationToken = default)
    {
        ValueSerialized valueSerialized = DeserializeNext<ValueSerialized>(stream)!;
        // Throws if V is null; any kind other than true or false gives false.
        JsonValueKind value = ((JsonElement)valueSerialized.V!).ValueKind;
        if (value == JsonValueKind.True || value == JsonValueKind.False)
        {
            return ((JsonElement)valueSerialized.V!).GetBoolean();
        }
        return false;
    }

    /// <summary>
    /// Deserialize a DataTable
    /// </summary>
    /// <param name="stream">The data stream</param>
    /// <param name="cancellationToken"></param>
    /// <returns>A DataTable</returns>
    public static DataTable DecodeDataTable(Stream stream, CancellationToken cancellationToken)
    {
        DataTableSchemaSerialized schemaSerialized = DeserializeNext<DataTableSchemaSerialized>(stream)!;
        DataTable dt = new();
        // Payloads with a version below 2 produce an empty table.
        if (schemaSerialized.RemotingVersion.Major >= 2)
        {
            using (MemoryStream s = new MemoryStream())
            {
                using (StreamWriter sw = new StreamWriter(s))
                {
                    // The schema was written through a StringWriter-style declaration of utf-16.
                    // Removing that attribute lets the reader use the UTF-8 bytes this
                    // StreamWriter actually produced.
                    sw.Write(schemaSerialized.XmlSchema!.Replace("encoding=\"utf-16\"", ""));
                    sw.Flush();
                    s.Position = 0;
                    dt.ReadXmlSchema(s);
                }
            }
            using (MemoryStream s = new MemoryStream())
            {
                using (StreamWriter sw = new StreamWriter(s))
                {
                    sw.Write(schemaSerialized.XmlDiffGram!.Replace("encoding=\"utf-16\"", ""));
                    sw.Flush();
                    s.Position = 0;
                    dt.ReadXml(s);
                }
            }
        }

        return dt;
    }

    /// <summary>
    /// Decode JSON.Element into a better format
    /// </summary>
    private static object[] DecodeJsonElements(object[] values)
    {
        object[] resultValues = new object[values.Length];
        int index = 0;
        // index advances once per element, even for unrecognised kinds, so each output slot lines
        // up with its input.
        values.ForEach(val =>
        {
            // Null, a missing value or a JSON null all map back to DBNull.Value, matching the
            // encoder.
            if (val == null || val == default || ((JsonElement)val).ValueKind == JsonValueKind.Null || ((JsonElement)val).ValueKind == default)
            {
                resultValues[index] = DBNull.Value;
                index++;
                return;
            }

            JsonValueKind valueKind = ((JsonElement)val).ValueKind;
            if (valueKind == JsonValueKind.True || valueKind == JsonValueKind.False)
            {
                resultValues[index] = ((JsonElement)val).GetBoolean();
            }
            else if (valueKind == JsonValueKind.String)
            {
                // Strings are tried as a Guid first, then as a DateTime; only then are they kept
                // as text, so a string in Guid or date form comes back typed.
                if ((((JsonElement)val).TryGetGuid(out Guid guidVal)))
                {
                    resultValues[index] = guidVal!;
                }
                else if ((((JsonElement)val).TryGetDateTime(out DateTime dateTimeVal)))
                {
                    resultValues[index] = dateTimeVal!;
                }
                else
                {
                    resultValues[index] = ((JsonElement)val).GetString()!;
                }
            }
            else if (valueKind == JsonValueKind.Number)
            {
                // The narrowest type that fits wins, and unsigned types are tried before signed
                // ones. For example 200 becomes a byte, -5 an sbyte and 70000 a uint. Whole
                // numbers never reach float, and a fraction is a float only when a float holds it
                // exactly (0.5), else a double (0.1).
                if ((((JsonElement)val)!.TryGetByte(out byte byteVal)))
                {
                    resultValues[index] = byteVal!;
                }
                else if ((((JsonElement)val)!.TryGetSByte(out sbyte sbyteVal)))
                {
                    resultValues[index] = sbyteVal!;
                }
                else if ((((JsonElement)val)!.TryGetUInt16(out ushort ushortVal)))
                {
                    resultValues[index] = ushortVal!;
                }
                else if ((((JsonElement)val)!.TryGetInt16(out short shortVal)))
                {
                    resultValues[index] = shortVal!;
                }
                else if ((((JsonElement)val)!.TryGetUInt32(out uint uintVal)))
                {
                    resultValues[index] = uintVal!;
                }
                else if ((((JsonElement)val)!.TryGetInt32(out int intVal)))
                {
                    resultValues[index] = intVal!;
                }
                else if ((((JsonElement)val)!.TryGetUInt64(out ulong ulongVal)))
                {
                    resultValues[index] = ulongVal!;
                }
                else if ((((JsonElement)val)!.TryGetInt64(out long longVal)))
                {
                    resultValues[index] = longVal!;
                }
                else if ((((JsonElement)val)!.TryGetSingle(out float floatVal)) && floatVal == ((JsonElement)val).GetDouble())
                {
                    resultValues[index] = floatVal!;
                }
                else if ((((JsonElement)val)!.TryGetDouble(out double doubleVal)))
                {
                    resultValues[index] = doubleVal!;
                }
                else if ((((JsonElement)val)!.TryGetDecimal(out decimal decimalVal)))
                {
                    resultValues[index] = decimalVal!;
                }
            }
            else if (valueKind == JsonValueKind.Object)
            {
                resultValues[index] = ((JsonElement)val)!.Deserialize<object>()!;
            }
            else if (valueKind == JsonValueKind.Array)
            {
                // Call recursive
                List<object> subValues = new();
                ((JsonElement)val)!.EnumerateArray().ForEach(elem =>
                {
                    subValues.Add(elem);
                });
                // Nested arrays are decoded recursively into object[].
                resultValues[index] = DecodeJsonElements(subValues.ToArray());
            }

            index++;
        });
        return resultValues;
    }

    /// <summary>
    /// Deserialize to an object[] of DataTable row data
    /// </summary>
    /// <param name="stream">The data stream</param>
    /// <param name="cancellationToken"></param>
    /// <returns>A DataTable as a list of values</returns>
    public static object[] DecodeDataTableValues(Stream stream, CancellationToken cancellationToken = default)
    {
        ValueListSerialized? valuesDeserialized = DeserializeNext<ValueListSerialized>(stream);
        // A null payload makes values null, and DecodeJsonElements then throws.
        object[] values = valuesDeserialized?.L!;

        return DecodeJsonElements(values);
    }
}
