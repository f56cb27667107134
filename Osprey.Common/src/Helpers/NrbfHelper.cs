/*
 * Decodes .NET Binary Format (NRBF) payloads into bool values, DataTables, object[] row values and
 * Waveform structures, reading records with NrbfDecoder from System.Formats.Nrbf. Each stream
 * method reads one top-level record and passes leaveOpen so the stream stays usable, which means
 * calls must follow the order in which the records were written to the stream. DecodeDataTable
 * walks the members of a DataTable class record and feeds its XmlSchema and XmlDiffGram strings
 * through the DataTable XML readers. DecodeDataTableValues hands an object[] record to
 * DecodeArrayRecord, which maps each element by record type and type name to a CLR value and
 * recurses into nested object arrays.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using Osprey.Common.DataContracts;
using System.Formats.Nrbf;

namespace Osprey.Common.Helpers;

/// <summary>
/// NRBF Format helper class for deserializing binary packets
/// </summary>
public static class NrbfHelper
{
    /// <summary>
    /// Deserialize a bool
    /// </summary>
    /// <param name="stream">The data stream</param>
    /// <param name="cancellationToken"></param>
    /// <returns>A bool value</returns>
    public static bool DecodeBool(Stream stream, CancellationToken cancellationToken = default)
    {
        // Starts as false and is returned both when the record is not a bool and when anything
        // inside the try throws, so a caller gets false for a failed read as well as for a real
        // false value.
        bool value = false;
        try
        {
            // leaveOpen lets the caller keep reading later records from the same stream.
            SerializationRecord result = NrbfDecoder.Decode(stream, leaveOpen: true);
            // The record has already been consumed from the stream at this point, so a record of
            // another type is skipped rather than left for the next decode call.
            if (result.TypeNameMatches(typeof(bool)))
            {
                // A bool record is a PrimitiveTypeRecord<bool>, and its Value is the decoded
                // primitive.
                return ((PrimitiveTypeRecord<bool>)result).Value;
            }
        }
        catch
        {
            value = false;
        }
        return value;
    }

    /// <summary>
    /// Deserialize a DataTable
    /// </summary>
    /// <param name="stream">The data stream</param>
    /// <param name="cancellationToken"></param>
    /// <returns>A DataTable</returns>
    public static DataTable DecodeDataTable(Stream stream, CancellationToken cancellationToken = default)
    {
        // Returned as-is, with no columns or rows, when the record is not a DataTable or carries
        // none of the members handled below.
        DataTable dataTable = new();

        // Unlike DecodeBool there is no try/catch here, so decoding errors, including end of
        // stream, reach the caller.
        SerializationRecord result = NrbfDecoder.Decode(stream, leaveOpen: true);
        if (result.TypeNameMatches(typeof(DataTable)))
        {
            // A type match on the name is assumed to guarantee a class record.
            ClassRecord? dataTableResult = (ClassRecord)result;
            if (dataTableResult?.MemberNames != null && dataTableResult?.MemberNames != null)
            {
                // Members are visited in record order, and each handled branch ends with continue
                // so that no later check runs for the same member.
                foreach (var memberName in dataTableResult.MemberNames)
                {
                    if (memberName == "DataTable.RemotingVersion")
                    {
                        // The RemotingVersion member is itself a class record of System.Version,
                        // whose fields are read by name below.
                        var version = dataTableResult.GetClassRecord(memberName);
                        // Messy checking than null type..
                        int? major = null; int? minor = null; int? build = null; int? revision = null;
                        // Fields missing from the record leave their variable null, and the checks
                        // below then fall through to a shorter Version form.
                        foreach (string name in version.MemberNames)
                        {
                            if (name == "_Major")
                            {
                                major = version.GetInt32(name);
                                continue;
                            }
                            if (name == "_Minor")
                            {
                                minor = version.GetInt32(name);
                                continue;
                            }
                            if (name == "_Build")
                            {
                                build = version.GetInt32(name);
                                continue;
                            }
                            if (name == "_Revision")
                            {
                                revision = version.GetInt32(name);
                                continue;
                            }
                        }
                        // The parsed version is built but not used or checked, so decoding goes on
                        // regardless of the version.
                        if (major != null && minor! >= 0 && minor != null && minor! >= 0 && build != null && build! >= 0 && revision != null && revision! >= 0)
                        {
                            // System.Version stores -1 in components that were never set, so a
                            // serialized 2.0 has build -1 and revision -1, fails this check and
                            // the next one, and reaches the two-part constructor.
                            Version remotingVersion = new Version(major!.Value, minor!.Value, build!.Value, revision!.Value);
                            // Moves on to the next member; the XmlSchema and XmlDiffGram checks
                            // could not match this name anyway.
                            continue;
                        }
                        if (major != null && minor! >= 0 && minor != null && minor! >= 0 && build != null && build! >= 0)
                        {
                            Version remotingVersion = new Version(major!.Value, minor!.Value, build!.Value);
                            continue;
                        }
                        if (major != null && minor! >= 0 && minor != null && minor! >= 0)
                        {
                            Version remotingVersion = new Version(major!.Value, minor!.Value);
                            continue;
                        }
                    }
                    // The schema member must come before XmlDiffGram in the record, or the data is
                    // read without columns.
                    if (memberName == "XmlSchema")
                    {
                        // A null schema string makes the Replace call below throw a
                        // NullReferenceException.
                        string? xmlSchema = dataTableResult.GetString(memberName);
                        // The schema text is written into a MemoryStream because ReadXmlSchema is
                        // given a stream here; StreamWriter's default encoding is UTF-8 without a
                        // byte order mark.
                        using (MemoryStream s = new MemoryStream())
                        {
                            using (StreamWriter sw = new StreamWriter(s))
                            {
                                // The utf-16 encoding declaration is removed because the text is
                                // rewritten here as UTF-8.
                                sw.Write(xmlSchema!.Replace("encoding=\"utf-16\"", ""));
                                sw.Flush();
                                // Rewinding after the flush lets ReadXmlSchema start at the first
                                // byte; without it the reader would find itself at the end of the
                                // stream.
                                s.Position = 0;
                                // Defines the table's columns and constraints from the schema
                                // text.
                                dataTable.ReadXmlSchema(s);
                            }
                        }
                        continue;
                    }
                    if (memberName == "XmlDiffGram")
                    {
                        // Like the schema, a null diffgram string throws at Replace.
                        string? xmlDiffGram = dataTableResult.GetString(memberName);
                        using (MemoryStream s = new MemoryStream())
                        {
                            using (StreamWriter sw = new StreamWriter(s))
                            {
                                sw.Write(xmlDiffGram!.Replace("encoding=\"utf-16\"", ""));
                                sw.Flush();
                                s.Position = 0;
                                // Loads the rows into the columns already defined; the XmlReadMode
                                // value that ReadXml returns is not used.
                                dataTable.ReadXml(s);
                            }

                        }
                        continue;
                    }
                }
            }
        }
        // The table may still be empty if the record did not match or lacked both XML members.
        return dataTable;
    }

    /// <summary>
    /// Decode Array Record
    /// </summary>
    public static object[] DecodeArrayRecord(ArrayRecord? arrayRecord)
    {
        // This empty array is replaced by the array allocated from the record count.
        object[] results = Array.Empty<object>();
        int index = 0;

        // The true argument allows null elements. index runs in step with the records so that
        // positions are kept.
        var vals = (SerializationRecord[])arrayRecord!.GetArray(typeof(object[]), true);
        // One slot per record; any slot the loop below does not assign keeps its default null.
        results = new object[vals.Length];

        foreach (var result in vals)
        {
            // Null elements leave their slot null but still advance index so later values keep
            // their positions.
            if (result == null) { index++; continue; }
            // Primitive types not listed here leave their slot null.
            if (result.RecordType == SerializationRecordType.MemberPrimitiveTyped || result.RecordType == SerializationRecordType.BinaryObjectString)
            {
                // Type names are compared in a fixed order and the first match decides the cast to
                // the matching PrimitiveTypeRecord<T>.
                if (result!.TypeNameMatches(typeof(string)))
                {
                    // BinaryObjectString records are strings, so they match here.
                    results[index] = ((PrimitiveTypeRecord<string>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(bool)))
                {
                    results[index] = ((PrimitiveTypeRecord<bool>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(byte)))
                {
                    results[index] = ((PrimitiveTypeRecord<byte>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(char)))
                {
                    results[index] = ((PrimitiveTypeRecord<char>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(short)))
                {
                    results[index] = ((PrimitiveTypeRecord<short>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(ushort)))
                {
                    results[index] = ((PrimitiveTypeRecord<ushort>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(int)))
                {
                    results[index] = ((PrimitiveTypeRecord<int>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(uint)))
                {
                    results[index] = ((PrimitiveTypeRecord<uint>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(long)))
                {
                    results[index] = ((PrimitiveTypeRecord<long>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(ulong)))
                {
                    results[index] = ((PrimitiveTypeRecord<ulong>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(float)))
                {
                    results[index] = ((PrimitiveTypeRecord<float>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(double)))
                {
                    results[index] = ((PrimitiveTypeRecord<double>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(decimal)))
                {
                    results[index] = ((PrimitiveTypeRecord<decimal>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(DateTime)))
                {
                    // DateTime and TimeSpan are handled as primitive records in the same way as
                    // the numeric types.
                    results[index] = ((PrimitiveTypeRecord<DateTime>)result).Value;
                }
                else if (result!.TypeNameMatches(typeof(TimeSpan)))
                {
                    results[index] = ((PrimitiveTypeRecord<TimeSpan>)result).Value;
                }
            }
            else if (result.RecordType == SerializationRecordType.ArraySingleString)
            {
                // Only a record whose type name matches string[] is assigned; any other
                // single-string array leaves the slot null.
                if (result!.TypeNameMatches(typeof(string[])))
                {
                    // The string array record is read directly as string[].
                    results[index] = (string[])((ArrayRecord)result)!.GetArray(typeof(string[]), true)!;
                }
            }
            else if (result.RecordType == SerializationRecordType.ArraySingleObject)
            {
                if (result!.TypeNameMatches(typeof(object[])))
                {
                    // Nested object arrays recurse, so the depth of the result follows the nesting
                    // of the payload, and each inner array is decoded with its own index.
                    results[index] = DecodeArrayRecord((ArrayRecord)result)!;
                }
            }
            else if (result.RecordType == SerializationRecordType.ArraySinglePrimitive)
            {
                if (result!.TypeNameMatches(typeof(string[])))
                {
                    // A string[] record is read through bool[] here.
                    results[index] = (string[])((ArrayRecord)result)!.GetArray(typeof(bool[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(bool[])))
                {
                    // Primitive arrays are read with the matching array type and stored as typed
                    // arrays, not as object[].
                    results[index] = (bool[])((ArrayRecord)result)!.GetArray(typeof(bool[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(byte[])))
                {
                    results[index] = (byte[])((ArrayRecord)result)!.GetArray(typeof(byte[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(char[])))
                {
                    results[index] = (char[])((ArrayRecord)result)!.GetArray(typeof(char[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(short[])))
                {
                    results[index] = (short[])((ArrayRecord)result)!.GetArray(typeof(short[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(ushort[])))
                {
                    results[index] = (ushort[])((ArrayRecord)result)!.GetArray(typeof(ushort[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(int[])))
                {
                    results[index] = (int[])((ArrayRecord)result)!.GetArray(typeof(int[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(uint[])))
                {
                    results[index] = (uint[])((ArrayRecord)result)!.GetArray(typeof(uint[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(long[])))
                {
                    results[index] = (long[])((ArrayRecord)result)!.GetArray(typeof(long[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(ulong[])))
                {
                    results[index] = (ulong[])((ArrayRecord)result)!.GetArray(typeof(ulong[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(float[])))
                {
                    results[index] = (float[])((ArrayRecord)result)!.GetArray(typeof(float[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(double[])))
                {
                    results[index] = (double[])((ArrayRecord)result)!.GetArray(typeof(double[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(decimal[])))
                {
                    results[index] = (decimal[])((ArrayRecord)result)!.GetArray(typeof(decimal[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(DateTime[])))
                {
                    results[index] = (DateTime[])((ArrayRecord)result)!.GetArray(typeof(DateTime[]), true)!;
                }
                else if (result!.TypeNameMatches(typeof(TimeSpan[])))
                {
                    results[index] = (TimeSpan[])((ArrayRecord)result)!.GetArray(typeof(TimeSpan[]), true)!;
                }
            }
            else if (result.RecordType == SerializationRecordType.SystemClassWithMembersAndTypes)
            {
                // UnitySerializationHolder records carry type references and DBNull.Value (UnityType 2,
                // a database null). The raw Data value is kept, DBNull stays DBNull, otherwise the slot becomes null.
                if (result!.TypeName.FullName == "System.UnitySerializationHolder")
                {
                    // The holder is read as a class record so its members can be fetched by name.
                    ClassRecord? serializationHolder = (ClassRecord)result;
                    // Defaults used when a member is missing: unityType 0 and null for the rest,
                    // so a holder without UnityType never becomes DBNull.
                    int unityType = 0; string? assembly = null; object? rawData = null; string? data = null;
                    ArrayRecord? genericArgs = null;

                    foreach (var name in serializationHolder.MemberNames)
                    {
                        if (name == "UnityType") // Int32
                        {
                            // UnityType is read as Int32; the value 2 is the one tested for DBNull
                            // below.
                            unityType = serializationHolder.GetInt32(name);
                            continue;
                        }
                        if (name == "AssemblyName") // string
                        {
                            assembly = serializationHolder.GetString(name);
                            continue;
                        }
                        if (name == "Data")
                        {
                            // GetRawValue gives the member value as stored in the record, which is
                            // null for a null member and leads to the UnityType check below.
                            rawData = serializationHolder.GetRawValue(name);
                            data = serializationHolder.GetString(name);
                            continue;
                        }
                        if (name == "GenericArguments") // ArrayRecord
                        {
                            // The generic arguments are kept only for the log message below.
                            genericArgs = serializationHolder.GetArrayRecord(name);
                            continue;
                        }
                    }
                    // Example: a holder with a null Data member and UnityType 2 fails this test
                    // and takes the next branch, giving DBNull.Value; the same holder with
                    // UnityType 4 gives null.
                    if (rawData != null)
                    {
                        // The raw value is stored as given by GetRawValue, without further
                        // conversion.
                        results[index] = rawData;
                    }
                    else if (rawData == null || genericArgs == null)
                    {
                        // null! suppresses the nullable warning; the slot in the object[] really
                        // holds null.
                        results[index] = unityType == 2 ? DBNull.Value : null!;
                    }
                    else
                    {
                        Console.WriteLine($"Unhandled deserialization of: {genericArgs!.TypeName}");
                    }
                }
            }
            else
            {
                // Other record kinds are logged, and their slot stays null.
                Console.WriteLine($"Unhandled deserialization of Record Type: {result.RecordType}");
            }
            // index advances for every record, including unhandled and unmatched ones, so output
            // positions always line up with input positions.
            index++;
        }
        // The array has the same length as the record's array even when some slots stayed null.
        return results;
    }

    /// <summary>
    /// Deserialize to an object[] of DataTable row data
    /// </summary>
    /// <param name="stream">The data stream</param>
    /// <param name="cancellationToken"></param>
    /// <returns>A DataTable as a list of values</returns>
    public static object[] DecodeDataTableValues(Stream stream, CancellationToken cancellationToken = default)
    {
        // Reads one top-level record and leaves the stream open for the next one; decoding errors
        // are not caught here.
        SerializationRecord result = NrbfDecoder.Decode(stream, leaveOpen: true);
        object[] results = Array.Empty<object>();

        // Any top-level record that is not object[] gives an empty array.
        if (result!.TypeNameMatches(typeof(object[])))
        {
            // A record matching object[] is cast to ArrayRecord and decoded element by element.
            results = DecodeArrayRecord((ArrayRecord)result);
        }

        // Empty when the record did not match object[]; otherwise one entry per array element.
        return results;
    }

    /// <summary>
    /// Deserialize into a WaveForm structure for Height/Power/Wavelength information.
    /// </summary>
    /// <param name="waveData"></param>
    /// <returns>WaveForm structure containing data.</returns>
    public static Waveform DecodeWaveForm(byte[] waveData)
    {
        // Unlike the other methods this one takes a byte array, not a stream, and all decoding is
        // done by Waveform.FromNrbfCompressed.
        return Waveform.FromNrbfCompressed(waveData);
    }
}
