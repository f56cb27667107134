// Stand-in for GSF's COMTRADE Writer (GSF.COMTRADE.Writer): writes IEEE C37.111 configuration and data records.
using System.Globalization;
using System.Text;

namespace GSF.COMTRADE;

/// <summary>
/// Builds a <see cref="Schema"/> and writes COMTRADE data records (ASCII, BINARY, BINARY32, FLOAT32) and
/// combined (.cff, revision 2013) files.
/// </summary>
public static class Writer
{
    /// <summary>Stored value marking a missing 16-bit sample.</summary>
    public const short MissingBinaryValue = short.MinValue;

    /// <summary>Stored value marking a missing 32-bit sample.</summary>
    public const int MissingBinary32Value = int.MinValue;

    public static Schema CreateSchema(IEnumerable<ChannelMetadata> metadata, string stationName, string deviceID, Ticks dataStartTime, int sampleCount,
        int version = 1999, FileType fileType = FileType.Binary, double timeFactor = 1.0D, double samplingRate = 30.0D, double nominalFrequency = 60.0D,
        bool includeFracSecDefinition = true)
    {
        var analogs = new List<AnalogChannel>();
        var digitals = new List<DigitalChannel>();
        foreach (var channel in metadata)
        {
            if (channel.IsDigital)
            {
                digitals.Add(new DigitalChannel { Name = channel.Name, CircuitComponent = channel.CircuitComponent ?? "" });
            }
            else
            {
                analogs.Add(new AnalogChannel { Name = channel.Name, CircuitComponent = channel.CircuitComponent ?? "", Units = channel.Units ?? "", SignalType = channel.SignalType });
            }
        }

        // COMTRADE numbers the channels from 1, analog and status channels counted separately.
        for (var i = 0; i < analogs.Count; i++)
        {
            analogs[i].Index = i + 1;
        }

        for (var i = 0; i < digitals.Count; i++)
        {
            digitals[i].Index = analogs.Count + i + 1;
        }

        return new Schema
        {
            StationName = stationName,
            DeviceID = deviceID,
            Version = version,
            AnalogChannels = analogs.ToArray(),
            DigitalChannels = digitals.ToArray(),
            StartTime = dataStartTime,
            TriggerTime = dataStartTime,
            TotalSamples = sampleCount,
            SampleRate = samplingRate,
            NominalFrequency = nominalFrequency,
            FileType = fileType,
            TimeFactor = timeFactor
        };
    }

    /// <summary>
    /// Writes the CFG, INF and HDR sections of a combined file and the header of its DAT section; the records follow.
    /// </summary>
    public static void CreateCFFStream(Stream output, Schema schema, string[] infLines, string[] hdrLines, Encoding encoding = null)
    {
        var text = new StringBuilder();
        text.Append("--- file type: CFG ---\r\n").Append(schema.FileImage);
        text.Append("--- file type: INF ---\r\n");
        foreach (var line in infLines ?? Array.Empty<string>())
        {
            text.Append(line).Append("\r\n");
        }

        text.Append("--- file type: HDR ---\r\n");
        foreach (var line in hdrLines ?? Array.Empty<string>())
        {
            text.Append(line).Append("\r\n");
        }

        text.Append(schema.FileType == FileType.Ascii
            ? $"--- file type: DAT ASCII ---\r\n"
            : $"--- file type: DAT {schema.FileType.ToString().ToUpperInvariant()}: {(schema.BinaryRecordLength * schema.TotalSamples).ToString(CultureInfo.InvariantCulture)} ---\r\n");
        var bytes = (encoding ?? Encoding.UTF8).GetBytes(text.ToString());
        output.Write(bytes, 0, bytes.Length);
    }

    public static void WriteNextRecordAscii(StreamWriter output, Schema schema, Ticks timestamp, double[] values, uint sample, bool injectFracSecValue = true, ushort fracSecValue = 0)
    {
        var line = new StringBuilder();
        line.Append(sample.ToString(CultureInfo.InvariantCulture)).Append(',').Append(Timestamp(schema, timestamp).ToString(CultureInfo.InvariantCulture));
        for (var i = 0; i < schema.TotalAnalogChannels; i++)
        {
            line.Append(',');
            var value = values[i];
            if (!double.IsNaN(value))
            {
                var channel = schema.AnalogChannels[i];
                line.Append(((value - channel.Adder) / channel.Multiplier).ToString("R", CultureInfo.InvariantCulture));
            }
        }

        for (var i = 0; i < schema.TotalDigitalChannels; i++)
        {
            line.Append(',').Append(DigitalBit(values, schema, i));
        }

        output.Write(line.Append("\r\n").ToString());
    }

    public static void WriteNextRecordBinary(Stream output, Schema schema, Ticks timestamp, double[] values, uint sample, bool injectFracSecValue = true, ushort fracSecValue = 0)
    {
        WriteRecord(output, schema, timestamp, values, sample, (writer, value, channel) =>
            writer.Write(double.IsNaN(value) ? MissingBinaryValue : (short)Math.Round(Clamp((value - channel.Adder) / channel.Multiplier, short.MinValue + 1, short.MaxValue))));
    }

    public static void WriteNextRecordBinary32(Stream output, Schema schema, Ticks timestamp, double[] values, uint sample, bool injectFracSecValue = true, ushort fracSecValue = 0)
    {
        WriteRecord(output, schema, timestamp, values, sample, (writer, value, channel) =>
            writer.Write(double.IsNaN(value) ? MissingBinary32Value : (int)Math.Round(Clamp((value - channel.Adder) / channel.Multiplier, int.MinValue + 1.0, int.MaxValue))));
    }

    public static void WriteNextRecordFloat32(Stream output, Schema schema, Ticks timestamp, double[] values, uint sample, bool injectFracSecValue = true, ushort fracSecValue = 0)
    {
        WriteRecord(output, schema, timestamp, values, sample, (writer, value, channel) =>
            writer.Write(double.IsNaN(value) ? float.NaN : (float)((value - channel.Adder) / channel.Multiplier)));
    }

    private static void WriteRecord(Stream output, Schema schema, Ticks timestamp, double[] values, uint sample, Action<BinaryWriter, double, AnalogChannel> writeAnalog)
    {
        // Little-endian, as the standard requires for binary data files.
        using var writer = new BinaryWriter(output, Encoding.ASCII, leaveOpen: true);
        writer.Write(sample);
        writer.Write(Timestamp(schema, timestamp));
        for (var i = 0; i < schema.TotalAnalogChannels; i++)
        {
            writeAnalog(writer, values[i], schema.AnalogChannels[i]);
        }

        for (var word = 0; word < (schema.TotalDigitalChannels + 15) / 16; word++)
        {
            ushort bits = 0;
            for (var bit = 0; bit < 16 && word * 16 + bit < schema.TotalDigitalChannels; bit++)
            {
                bits |= (ushort)(DigitalBit(values, schema, word * 16 + bit) << bit);
            }

            writer.Write(bits);
        }
    }

    private static int DigitalBit(double[] values, Schema schema, int digitalIndex)
    {
        var index = schema.TotalAnalogChannels + digitalIndex;
        return index < values.Length && values[index] >= 0.5 ? 1 : 0;
    }

    /// <summary>Microseconds since the first sample, divided by the schema's time factor.</summary>
    private static uint Timestamp(Schema schema, Ticks timestamp)
    {
        var microseconds = (timestamp.Value - schema.StartTime.Value) / (double)Ticks.PerMicrosecond;
        return (uint)Math.Round(Clamp(microseconds / (schema.TimeFactor <= 0 ? 1.0D : schema.TimeFactor), 0, uint.MaxValue));
    }

    private static double Clamp(double value, double min, double max) => value < min ? min : value > max ? max : value;
}
