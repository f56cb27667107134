namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Osprey.Common.DataContracts.DataTables;

/// <summary>
/// Decodes the binary blobs a meter stores (trend, block, cycle, event and harmonic records) into
/// named fields, scaled to engineering units. A decoder is described by a text spec, which the meter
/// hands over with its decoder set and which is stored with the decoder:
/// <code>
/// # comment
/// Type TrendRms                      (a BlobDecoderTypes name)
/// Key 2f1c...                        (optional; default: SHA-1 of the spec)
/// Field VRms, Single, Voltage, 4     (name, binary type, scale None|Voltage|Current|Power, channels)
/// Skip 2                             (bytes read and ignored, e.g. a roll counter)
/// Sub Dip                            (fields of the sub decoder named Dip, up to End)
/// End
/// </code>
/// A field with several channels is read as Name_0 .. Name_n-1, channel i scaled with the factor of
/// channel i. Values are little-endian. Voltage fields come before current and power fields:
/// <see cref="NumVoltageFields"/> counts the fields before the first current or power field, and
/// without current data those later fields decode to null (their bytes are still read).
/// A harmonic blob holds a UInt16 row count and that many rows of all fields, then optionally the
/// same for interharmonics.
/// </summary>
[Serializable]
[DataContract]
public class BlobDecoder
{
    [DataMember]
    public string DecoderKey;

    [DataMember]
    public BlobDecoderTypes DecoderType;

    /// <summary>
    /// The spec the decoder was created from.
    /// </summary>
    [DataMember]
    public string[] Spec;

    [NonSerialized]
    private List<RawField> _rawFields;

    [NonSerialized]
    private Dictionary<string, BlobDecoder> _subDecoders;

    [NonSerialized]
    private List<string> _sourceFieldNames;

    [NonSerialized]
    private int _numVoltageFields;

    private enum FieldScale
    {
        None,
        Voltage,
        Current,
        Power
    }

    [Serializable]
    private class RawField
    {
        public string Name;
        public TypeCode Type;
        public int Size;
        public FieldScale Scale;
        public int Channel;
        public int Offset;
    }

    /// <summary>
    /// Names of the decoded fields, in blob order (skipped bytes have no name).
    /// </summary>
    public List<string> SourceFieldNames
    {
        get
        {
            InitializeFieldDecoders();
            return _sourceFieldNames;
        }
    }

    /// <summary>
    /// One entry per raw field in blob order, null for skipped bytes.
    /// </summary>
    public List<string> SourceFieldsRaw
    {
        get
        {
            InitializeFieldDecoders();
            return _rawFields.Select(x => x.Name).ToList();
        }
    }

    public int NumVoltageFields
    {
        get
        {
            InitializeFieldDecoders();
            return _numVoltageFields;
        }
    }

    /// <summary>
    /// Length in bytes of one record.
    /// </summary>
    public int RecordLength
    {
        get
        {
            InitializeFieldDecoders();
            return _rawFields.Sum(x => x.Size);
        }
    }

    public static BlobDecoder CreateDecoder(string[] lines)
    {
        var decoder = new BlobDecoder { Spec = lines.Select(x => x.Trim()).Where(x => x.Length > 0 && !x.StartsWith("#")).ToArray() };
        foreach (var line in decoder.Spec)
        {
            if (line.StartsWith("Type "))
            {
                decoder.DecoderType = (BlobDecoderTypes)Enum.Parse(typeof(BlobDecoderTypes), line.Substring(5).Trim());
            }
            else if (line.StartsWith("Key "))
            {
                decoder.DecoderKey = line.Substring(4).Trim();
            }
        }

        if (!decoder.Spec.Any(x => x.StartsWith("Type ")))
        {
            throw new Exception("Decoder type not defined");
        }

        if (decoder.DecoderKey == null)
        {
            using var sha = SHA1.Create();
            var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(string.Join("\n", decoder.Spec)));
            decoder.DecoderKey = string.Concat(hash.Select(x => x.ToString("x2")));
        }

        decoder.InitializeFieldDecoders();
        return decoder;
    }

    /// <summary>
    /// Builds the field layout from the spec; a decoder read back from storage calls this before use.
    /// </summary>
    public void InitializeFieldDecoders()
    {
        if (_rawFields != null)
        {
            return;
        }

        var rawFields = new List<RawField>();
        var subDecoders = new Dictionary<string, BlobDecoder>();
        List<string> subSpec = null;
        string subName = null;
        foreach (var line in Spec ?? Array.Empty<string>())
        {
            if (line.StartsWith("Sub "))
            {
                subName = line.Substring(4).Trim();
                subSpec = new List<string> { "Type " + DecoderType, "Key " + DecoderKey + "/" + subName };
            }
            else if (line == "End")
            {
                if (subSpec == null)
                {
                    throw new Exception("Unexpected End in decoder spec " + DecoderKey);
                }

                var sub = new BlobDecoder { DecoderKey = DecoderKey + "/" + subName, DecoderType = DecoderType, Spec = subSpec.ToArray() };
                sub.InitializeFieldDecoders();
                subDecoders[subName] = sub;
                subSpec = null;
            }
            else if (subSpec != null)
            {
                subSpec.Add(line);
            }
            else if (line.StartsWith("Field ") || line.StartsWith("Skip "))
            {
                AddRawFields(rawFields, line);
            }
            else if (!line.StartsWith("Type ") && !line.StartsWith("Key "))
            {
                throw new Exception("Unexpected line in decoder spec: " + line);
            }
        }

        if (subSpec != null)
        {
            throw new Exception("Sub decoder " + subName + " has no End");
        }

        var offset = 0;
        foreach (var field in rawFields)
        {
            field.Offset = offset;
            offset += field.Size;
        }

        var named = rawFields.Where(x => x.Name != null).ToList();
        var firstCurrent = named.FindIndex(x => x.Scale == FieldScale.Current || x.Scale == FieldScale.Power);
        _numVoltageFields = firstCurrent < 0 ? named.Count : firstCurrent;
        _sourceFieldNames = named.Select(x => x.Name).ToList();
        _subDecoders = subDecoders;
        _rawFields = rawFields;
    }

    private static void AddRawFields(List<RawField> rawFields, string line)
    {
        if (line.StartsWith("Skip "))
        {
            rawFields.Add(new RawField { Type = TypeCode.Empty, Size = int.Parse(line.Substring(5).Trim(), CultureInfo.InvariantCulture) });
            return;
        }

        var split = line.Substring(6).Split(',').Select(x => x.Trim()).ToArray();
        if (split.Length < 2)
        {
            throw new Exception("Unexpected line in decoder spec: " + line);
        }

        var type = (TypeCode)Enum.Parse(typeof(TypeCode), split[1]);
        var size = type switch
        {
            TypeCode.Boolean or TypeCode.Byte or TypeCode.SByte => 1,
            TypeCode.Int16 or TypeCode.UInt16 => 2,
            TypeCode.Int32 or TypeCode.UInt32 or TypeCode.Single => 4,
            TypeCode.Int64 or TypeCode.UInt64 or TypeCode.Double => 8,
            _ => throw new Exception("Unsupported field type in decoder spec: " + line)
        };
        var scale = split.Length > 2 ? (FieldScale)Enum.Parse(typeof(FieldScale), split[2]) : FieldScale.None;
        var channels = split.Length > 3 ? int.Parse(split[3], CultureInfo.InvariantCulture) : 1;
        for (var channel = 0; channel < channels; channel++)
        {
            rawFields.Add(new RawField
            {
                Name = channels > 1 ? Constants.PQFields.GetFieldName(split[0], channel) : split[0],
                Type = type,
                Size = size,
                Scale = scale,
                Channel = channel
            });
        }
    }

    public BlobDecoder GetSubDecoder(string subDecoderName)
    {
        InitializeFieldDecoders();
        if (!_subDecoders.TryGetValue(subDecoderName, out var sub))
        {
            throw new Exception($"Decoder {DecoderKey} has no sub decoder {subDecoderName}");
        }

        return sub;
    }

    /// <summary>
    /// Field name to position in <see cref="SourceFieldNames"/>.
    /// </summary>
    public Dictionary<string, int> GetSourceFieldLookup()
    {
        var lookup = new Dictionary<string, int>();
        for (var i = 0; i < SourceFieldNames.Count; i++)
        {
            lookup[SourceFieldNames[i]] = i;
        }

        return lookup;
    }

    /// <summary>
    /// The fields of this decoder and of every sub decoder, each name once.
    /// </summary>
    public List<string> GetDecoderFields()
    {
        InitializeFieldDecoders();
        return SourceFieldNames.Concat(_subDecoders.Values.SelectMany(x => x.GetDecoderFields())).Distinct().ToList();
    }

    public int GetRawFieldIndex(string fieldName)
    {
        InitializeFieldDecoders();
        return _rawFields.FindIndex(x => x.Name == fieldName);
    }

    /// <summary>
    /// Reads one record into row <paramref name="row"/> of the table's columns named like the fields
    /// (fields without a column are read and dropped).
    /// </summary>
    public void Decode(BinaryReader reader, TableData table, int row, ScaleFactors scaleFactors, bool hasCurrentData)
    {
        foreach (var (name, value) in ReadRecord(reader, scaleFactors, hasCurrentData))
        {
            if (table.ColumnLookup.ContainsKey(name))
            {
                SetCell(table, name, row, value);
            }
        }
    }

    /// <summary>
    /// Reads one record and writes each field to the column the mapper gives it (converted to the
    /// column's type), then computes the mapper's derived columns.
    /// </summary>
    public void DecodeAndMap(BinaryReader reader, TableData table, int row, ScaleFactors scaleFactors, FieldMapper mapper, bool hasCurrentData)
    {
        foreach (var (name, value) in ReadRecord(reader, scaleFactors, hasCurrentData))
        {
            MapField(table, row, mapper, name, value);
        }

        DoDerivations(table, row, mapper);
    }

    /// <summary>
    /// Decodes an event payload with the named sub decoder. With a mapper the fields go to the mapped
    /// columns; without one to the columns named like the fields.
    /// </summary>
    public void DecodeAndMapEvent(string subDecoderName, MonitorParameterTypes parameterType, int channel, BinaryReader reader, TableData table, int row, ScaleFactors scaleFactors, FieldMapper mapper, bool hasCurrentData)
    {
        var sub = GetSubDecoder(subDecoderName);
        if (mapper == null)
        {
            sub.Decode(reader, table, row, scaleFactors, hasCurrentData);
        }
        else
        {
            sub.DecodeAndMap(reader, table, row, scaleFactors, mapper, hasCurrentData);
        }
    }

    /// <summary>
    /// Fills the filter's section layout: where each included field starts in the record and how long it is.
    /// </summary>
    public void InitializeTrendFilter(TrendFilter trendFilter)
    {
        InitializeFieldDecoders();
        var included = trendFilter.IncludedFields ?? Array.Empty<string>();
        trendFilter.SectionStart = new int[included.Length];
        trendFilter.SectionLength = new int[included.Length];
        for (var i = 0; i < included.Length; i++)
        {
            var index = string.IsNullOrWhiteSpace(included[i]) ? -1 : GetRawFieldIndex(included[i]);
            trendFilter.SectionStart[i] = index < 0 ? -1 : _rawFields[index].Offset;
            trendFilter.SectionLength[i] = index < 0 ? 0 : _rawFields[index].Size;
        }

        trendFilter.TotalLen = RecordLength;
    }

    /// <summary>
    /// Reads the single raw field at fieldIndex of a record and maps it into the table.
    /// </summary>
    public void DecodeField(BinaryReader reader, int fieldIndex, FieldMapper mapper, ScaleFactors scaleFactors, TableData table, int row)
    {
        InitializeFieldDecoders();
        var field = _rawFields[fieldIndex];
        reader.BaseStream.Position = field.Offset;
        var value = Scale(field, ReadRaw(reader, field), scaleFactors, true);
        MapField(table, row, mapper, field.Name, value);
    }

    /// <summary>
    /// Sets each derived column from the mapped column of its source field; a missing source leaves it null.
    /// </summary>
    public void DoDerivations(TableData table, int row, FieldMapper mapper)
    {
        foreach (var derivation in mapper.Derivations)
        {
            if (!mapper.TryGetValue(derivation.SourceFieldName, out var sourceColumn) || !table.ColumnLookup.ContainsKey(sourceColumn))
            {
                continue;
            }

            var source = table.GetCellValue(sourceColumn, row);
            if (source == null || !table.ColumnLookup.ContainsKey(derivation.DestFieldName))
            {
                continue;
            }

            SetCell(table, derivation.DestFieldName, row, Convert.ChangeType(derivation.Derive(source), mapper.SystemType[derivation.DestFieldName], CultureInfo.InvariantCulture));
        }
    }

    public HarmonicsDataTransfer DecodeHarmonics(byte[] data, HarmonicMask mask, ScaleFactors scaleFactors, bool hasCurrentData, bool isMinMax, DateTime timestamp, int meterPointId = 0, int segmentId = 0)
    {
        using var reader = new BinaryReader(new MemoryStream(data));
        return DecodeHarmonics(reader, mask, scaleFactors, hasCurrentData, isMinMax, timestamp, meterPointId, segmentId);
    }

    /// <summary>
    /// Reads the harmonic and interharmonic rows into columns (one per field). A mask drops the rows
    /// that stay within its limits (HarmonicsDataTransfer.ApplyDownloadMask).
    /// </summary>
    public HarmonicsDataTransfer DecodeHarmonics(BinaryReader reader, HarmonicMask mask, ScaleFactors scaleFactors, bool hasCurrentData, bool isMinMax, DateTime timestamp, int meterPointId = 0, int segmentId = 0)
    {
        var result = new HarmonicsDataTransfer
        {
            Timestamp = timestamp,
            MeterPointID = meterPointId,
            SegmentID = segmentId,
            HasCurrentData = hasCurrentData,
            NumVoltageFields = NumVoltageFields,
            DecoderID = DecoderKey,
            HarmColumnData = ReadHarmonicRows(reader, scaleFactors, hasCurrentData),
            InterHarmColumnData = reader.BaseStream.Position < reader.BaseStream.Length
                ? ReadHarmonicRows(reader, scaleFactors, hasCurrentData)
                : SourceFieldNames.Select(_ => new List<object>()).ToList()
        };
        result.CreateColumnFieldLookup(this);
        if (mask != null)
        {
            result.ApplyDownloadMask(mask, result.ColumnFieldLookup, result.InterHarmColumnFieldLookup);
        }

        return result;
    }

    private List<List<object>> ReadHarmonicRows(BinaryReader reader, ScaleFactors scaleFactors, bool hasCurrentData)
    {
        var columns = SourceFieldNames.Select(_ => new List<object>()).ToList();
        int rows = reader.ReadUInt16();
        for (var i = 0; i < rows; i++)
        {
            var column = 0;
            foreach (var (_, value) in ReadRecord(reader, scaleFactors, hasCurrentData))
            {
                columns[column++].Add(value);
            }
        }

        return columns;
    }

    /// <summary>
    /// The decoded fields as XML elements, one per raw field in blob order (skipped bytes are left out).
    /// </summary>
    public string GetXml()
    {
        InitializeFieldDecoders();
        return string.Join(Environment.NewLine, _rawFields.Where(x => x.Name != null).Select(x =>
            $"\t\t<field name=\"{System.Security.SecurityElement.Escape(x.Name)}\" type=\"{x.Type}\" size=\"{x.Size}\" offset=\"{x.Offset}\" channel=\"{x.Channel}\" scale=\"{x.Scale}\" />"));
    }

    /// <summary>
    /// Writes the field names as a CSV header line after the given leading text.
    /// </summary>
    public void WriteCsvHeader(StreamWriter writer, string prefix = "", string separator = ",")
    {
        writer.WriteLine(prefix + string.Join(separator, SourceFieldNames));
    }

    /// <summary>
    /// A Modbus register map of the decoded fields: consecutive holding registers from firstRegister,
    /// two per 32-bit value (wider values take four, narrower one).
    /// </summary>
    public string GetModbusXml(string decoderName, string meterIndex, int firstRegister)
    {
        InitializeFieldDecoders();
        var sb = new StringBuilder();
        sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
        sb.AppendLine($"<Modbus Decoder=\"{decoderName}\" MeterIndex=\"{meterIndex}\">");
        var register = firstRegister;
        foreach (var field in _rawFields.Where(x => x.Name != null))
        {
            var registers = Math.Max(1, field.Size / 2);
            sb.AppendLine($"  <Register Address=\"{register}\" Count=\"{registers}\" Name=\"{field.Name}\" Type=\"{field.Type}\" />");
            register += registers;
        }

        sb.AppendLine("</Modbus>");
        return sb.ToString();
    }

    private IEnumerable<(string Name, object Value)> ReadRecord(BinaryReader reader, ScaleFactors scaleFactors, bool hasCurrentData)
    {
        InitializeFieldDecoders();
        var result = new List<(string, object)>(_sourceFieldNames.Count);
        foreach (var field in _rawFields)
        {
            var raw = ReadRaw(reader, field);
            if (field.Name != null)
            {
                result.Add((field.Name, Scale(field, raw, scaleFactors, hasCurrentData)));
            }
        }

        return result;
    }

    private static object ReadRaw(BinaryReader reader, RawField field)
    {
        switch (field.Type)
        {
            case TypeCode.Empty:
                reader.ReadBytes(field.Size);
                return null;
            case TypeCode.Boolean: return reader.ReadBoolean();
            case TypeCode.Byte: return reader.ReadByte();
            case TypeCode.SByte: return reader.ReadSByte();
            case TypeCode.Int16: return reader.ReadInt16();
            case TypeCode.UInt16: return reader.ReadUInt16();
            case TypeCode.Int32: return reader.ReadInt32();
            case TypeCode.UInt32: return reader.ReadUInt32();
            case TypeCode.Int64: return reader.ReadInt64();
            case TypeCode.UInt64: return reader.ReadUInt64();
            case TypeCode.Single: return reader.ReadSingle();
            default: return reader.ReadDouble();
        }
    }

    private static object Scale(RawField field, object raw, ScaleFactors scaleFactors, bool hasCurrentData)
    {
        if (field.Scale == FieldScale.None || raw == null)
        {
            return raw;
        }

        if (field.Scale != FieldScale.Voltage && !hasCurrentData)
        {
            return null;
        }

        if (scaleFactors == null)
        {
            return Convert.ToSingle(raw, CultureInfo.InvariantCulture);
        }

        return field.Scale switch
        {
            FieldScale.Voltage => scaleFactors.DigitalToVoltage(raw, field.Channel),
            FieldScale.Current => scaleFactors.DigitalToCurrent(raw, field.Channel),
            _ => scaleFactors.DigitalToPower(raw, field.Channel)
        };
    }

    private static void MapField(TableData table, int row, FieldMapper mapper, string name, object value)
    {
        if (mapper.TryGetValue("@" + name, out var functionColumn) && table.ColumnLookup.ContainsKey(functionColumn))
        {
            SetCell(table, functionColumn, row, mapper.GetFieldValue("@" + name, value, mapper.SystemType[functionColumn]));
        }

        if (!mapper.TryGetValue(name, out var column) || column.StartsWith("$") || column.StartsWith("@") || !table.ColumnLookup.ContainsKey(column))
        {
            return;
        }

        var type = mapper.SystemType.TryGetValue(column, out var systemType) ? systemType : null;
        SetCell(table, column, row, value == null || type == null || value.GetType() == type ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
    }

    private static void SetCell(TableData table, string column, int row, object value)
    {
        var cells = table.Columns[table.ColumnLookup[column]];
        while (cells.Count <= row)
        {
            cells.Add(null);
        }

        cells[row] = value;
    }
}
