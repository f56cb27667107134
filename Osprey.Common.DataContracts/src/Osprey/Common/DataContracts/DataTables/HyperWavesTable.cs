/*
 * Holds hyper-wave rows as parallel column arrays and turns their compressed voltage and current
 * waveforms into CSV or SpreadsheetML text. Each row's waves arrive as zlib-compressed byte
 * buffers at two or three levels. DecodeBinary expands them into four channel arrays of shorts,
 * and the row writers emit one line or Row per sample, scaling each value and stepping the
 * timestamp per sample. Init takes the column arrays from ObjectPool and Dispose releases them, so
 * a table must be disposed after use. A header is written once before any rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts.DataTables;

[Serializable]
public class HyperWavesTable : IDisposable
{
    /// <summary>
    /// Column order matches the rows: date-time to the second, the fraction of that second, four
    /// voltages, then four currents.
    /// </summary>
    public static void WriteCsvHeader(StreamWriter writer, string separator)
    {
        writer.WriteLine("Timestamp{0}Second{0}V1{0}V2{0}V3{0}V4{0}I1{0}I2{0}I3{0}I4", separator);
    }

    public static void WriteXmlHeader(TextWriter fs)
    {
        // Starts a SpreadsheetML workbook with one worksheet and a date style s63 for the rows'
        // time cells. Table, Worksheet and Workbook are left open so WriteXmlRows can append rows,
        // and closing them is left to the caller.
        fs.WriteLine(
            "<?xml version=\"1.0\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\n xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n xmlns:html=\"http://www.w3.org/TR/REC-html40\">\r\n <Styles>\r\n  <Style ss:ID=\"s63\">\r\n   <NumberFormat ss:Format=\"yyyy/mm/dd\\ h:mm:ss\"/>\r\n  </Style>\r\n </Styles>\r\n <Worksheet ss:Name=\"Waves\">\r\n  <Table>");
        fs.WriteLine("   <Row>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">Time (UTC)</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">Second</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">V1</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">V2</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">V3</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">V4</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">I1</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">I2</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">I3</Data></Cell>");
        fs.WriteLine("    <Cell><Data ss:Type=\"String\">I4</Data></Cell>");
        fs.WriteLine("   </Row>");
    }

    public void WriteCsvRows(StreamWriter writer, int rowIndex, ScaleFactors sf, string separator)
    {
        // Pulls one stored row out of the column arrays by rowIndex and hands it to the static
        // writer, so rowIndex must lie within the arrays' length.
        WriteCsvRows(writer, Timestamp[rowIndex], VWaves50kHz[rowIndex], VWaves500kHz[rowIndex], VWaves5MHz[rowIndex],
                     IWaves50kHz[rowIndex], IWaves500kHz[rowIndex], IWaves5MHz[rowIndex], sf, separator);
    }

    public static void WriteCsvRows(StreamWriter writer, DateTime timestamp, byte[] vWaves50kHz, byte[] vWaves500kHz,
                                    byte[] vWaves5MHz, byte[] iWaves50kHz, byte[] iWaves500kHz, byte[] iWaves5MHz,
                                    ScaleFactors sf, string separator)
    {
        // Every channel is read at index j up to the length of the first voltage channel, so all
        // channels are expected to be at least that long.
        var (vWaves, iWaves) = DecodeBinary(vWaves50kHz, vWaves500kHz, vWaves5MHz, iWaves50kHz, iWaves500kHz,
                                            iWaves5MHz);
        // Sample spacing in ticks: one tick is 100 ns, so 2 ticks is 200 ns between samples (5
        // million per second) when 5 MHz data is present, and 20 ticks is 2 µs (500 thousand per
        // second) otherwise.
        var waveLength = vWaves5MHz is not null ? 2 : 20;
        for (var j = 0; j < vWaves[0].Length; j++)
        {
            // The date text stops at whole seconds, so the second column carries the fraction. A
            // timestamp 0.25 s past the second holds 2,500,000 extra ticks, giving 2,500,000 /
            // 10,000,000 = 0.250000000 with F9. Both values are formatted with the current
            // culture.
            writer.Write(
                $"{timestamp.ToString("yyyy-MM-dd HH:mm:ss")}{separator}{(timestamp.Ticks % TimeSpan.TicksPerSecond) / (decimal)TimeSpan.TicksPerSecond:F9}");
            for (var i = 0; i < 4; i++)
            {
                // Raw shorts are multiplied by the per-channel scale factor, so
                // VoltageScaleFactors needs at least four entries.
                writer.Write($"{separator}{vWaves[i][j] * sf.VoltageScaleFactors[i]}");
            }

            // Current data is optional; without it each line has only the six time and voltage
            // columns.
            if (iWaves is not null)
            {
                for (var i = 0; i < 4; i++)
                {
                    writer.Write($"{separator}{iWaves[i][j] * sf.CurrentScaleFactors[i]}");
                }
            }

            writer.WriteLine();
            timestamp = timestamp.AddTicks(waveLength);
        }
    }

    public static void WriteXmlRows(StreamWriter writer, DateTime timestamp, byte[] vWaves50kHz, byte[] vWaves500kHz,
                                    byte[] vWaves5MHz, byte[] iWaves50kHz, byte[] iWaves500kHz, byte[] iWaves5MHz,
                                    ScaleFactors sf)
    {
        var (vWaves, iWaves) = DecodeBinary(vWaves50kHz, vWaves500kHz, vWaves5MHz, iWaves50kHz, iWaves500kHz,
                                            iWaves5MHz);
        var waveLength = (vWaves5MHz is not null ? 2 : 20);
        // SpreadsheetML numbers need '.' as the decimal separator. When the current culture uses
        // another one, the default text is rewritten, for example 1,5 becomes 1.5.
        var usesComma = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".";
        var cultureComma = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        for (var j = 0; j < vWaves[0].Length; j++)
        {
            writer.WriteLine("   <Row>");
            // The DateTime cell uses style s63 from the header; its value has no fraction, which
            // goes in the next cell.
            writer.WriteLine(
                "    <Cell ss:StyleID=\"s63\"><Data ss:Type=\"DateTime\">{0}</Data></Cell>",
                timestamp.ToString("yyyy-MM-ddTHH:mm:ss"));
            // No F9 format here, so the fraction keeps the default decimal text. It is written
            // with the invariant culture, so the separator is always ".".
            writer.WriteLine($"    <Cell><Data ss:Type=\"Number\">{((timestamp.Ticks % TimeSpan.TicksPerSecond) / (decimal)TimeSpan.TicksPerSecond).ToString(System.Globalization.CultureInfo.InvariantCulture)}</Data></Cell>");
            for (var i = 0; i < 4; i++)
            {
                var sampleValue = vWaves[i][j] * sf.VoltageScaleFactors[i];
                var formatted = usesComma ? sampleValue.ToString().Replace(cultureComma, ".") : sampleValue.ToString();
                writer.WriteLine("    <Cell><Data ss:Type=\"Number\">{0}</Data></Cell>", formatted);
            }

            if (iWaves is not null)
            {
                for (var i = 0; i < 4; i++)
                {
                    var sampleValue = iWaves[i][j] * sf.CurrentScaleFactors[i];
                    var formatted = usesComma ? sampleValue.ToString().Replace(cultureComma, ".") : sampleValue.ToString();
                    writer.WriteLine("    <Cell><Data ss:Type=\"Number\">{0}</Data></Cell>", formatted);
                }
            }

            writer.WriteLine("   </Row>");
            timestamp = timestamp.AddTicks(waveLength);
        }
    }

    /// <summary>
    /// Only the two 50 kHz buffers go through InverseTransposeShort. Each higher rate is built from
    /// the level below plus its own decompressed buffer. The 5 MHz buffer decides whether two or
    /// three levels are combined, and a null current 50 kHz buffer yields null currents.
    /// </summary>
    public static (short[][] vWaves, short[][] iWaves) DecodeBinary(byte[] vWaves50kHz, byte[] vWaves500kHz,
                                                                    byte[] vWaves5MHz, byte[] iWaves50kHz,
                                                                    byte[] iWaves500kHz, byte[] iWaves5MHz)
    {
        // Every buffer is zlib-compressed and is uncompressed before use. The parameter is
        // overwritten with the transposed result, so later steps take the decoded 50 kHz data.
        vWaves50kHz = WaveParser.InverseTransposeShort(ZlibStream.UncompressBuffer(vWaves50kHz));
        short[][] voltages;
        if (vWaves5MHz is not null)
        {
            // With 5 MHz data, the 500 kHz level is first rebuilt as bytes and then used as the
            // base for the 5 MHz level. Only the second item of the final result is kept.
            vWaves500kHz = WaveParser.Decompress10XWaveShortByteArray(vWaves50kHz, ZlibStream.UncompressBuffer(vWaves500kHz));
            voltages = WaveParser.Decompress10XWaveShort(vWaves500kHz, ZlibStream.UncompressBuffer(vWaves5MHz)).Item2;
        }
        else
        {
            voltages = WaveParser.Decompress10XWaveShort(vWaves50kHz, ZlibStream.UncompressBuffer(vWaves500kHz)).Item2;
        }

        short[][] currents;
        if (iWaves50kHz is not null)
        {
            iWaves50kHz = WaveParser.InverseTransposeShort(ZlibStream.UncompressBuffer(iWaves50kHz));
            if (iWaves5MHz is not null)
            {
                // vWaves500kHz is reused to hold the rebuilt current 500 kHz level; voltages were
                // already produced, so overwriting it does not change them.
                vWaves500kHz = WaveParser.Decompress10XWaveShortByteArray(iWaves50kHz, ZlibStream.UncompressBuffer(iWaves500kHz));
                currents = WaveParser.Decompress10XWaveShort(vWaves500kHz, ZlibStream.UncompressBuffer(iWaves5MHz)).Item2;
            }
            else
            {
                currents = WaveParser.Decompress10XWaveShort(iWaves50kHz, ZlibStream.UncompressBuffer(iWaves500kHz)).Item2;
            }
        }
        else
        {
            currents = null;
        }
        return (voltages, currents);
    }

    /// <summary>
    /// Parallel column arrays: index k in every array describes the same row.
    /// </summary>
    public int[] HyperWaveID;
    public int[] MeterPointID;
    public int[] SegmentID;
    public byte[] MeterIndex;
    public DateTime[] Timestamp;
    public byte[][] VWaves50kHz;
    public byte[][] IWaves50kHz;
    public byte[][] VWaves500kHz;
    public byte[][] IWaves500kHz;
    public byte[][] VWaves5MHz;
    public byte[][] IWaves5MHz;
    public int MaxRow;

    /// <summary>
    /// Leaves every array null until Init is called or a serializer sets the fields.
    /// </summary>
    [Obsolete("Do not use - public only for serialization")]
    public HyperWavesTable()
    {
    }

    public HyperWavesTable(int numRows)
    {
        Init(numRows);
    }

    /// <summary>
    /// Array.Resize puts a new array of numRows length in each field, keeping the first numRows
    /// elements. Only HyperWaveID's length is checked for the early return, so all arrays are
    /// assumed to share one length.
    /// </summary>
    public void Trim(int numRows)
    {
        MaxRow = numRows;
        if (numRows == HyperWaveID.Length)
        {
            return;
        }
        Array.Resize(ref HyperWaveID, numRows);
        Array.Resize(ref MeterPointID, numRows);
        Array.Resize(ref SegmentID, numRows);
        Array.Resize(ref MeterIndex, numRows);
        Array.Resize(ref Timestamp, numRows);
        Array.Resize(ref VWaves50kHz, numRows);
        Array.Resize(ref IWaves50kHz, numRows);
        Array.Resize(ref VWaves500kHz, numRows);
        Array.Resize(ref IWaves500kHz, numRows);
        Array.Resize(ref VWaves5MHz, numRows);
        Array.Resize(ref IWaves5MHz, numRows);
    }

    /// <summary>
    /// Each column array is taken from ObjectPool with a constructor and destructor for its element
    /// type. The returned handle is kept in _disposableItems so Dispose disposes it with the
    /// others.
    /// </summary>
    public void Init(int numRows)
    {
        _disposableItems.Clear();
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(),
                                   out HyperWaveID, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(),
                                   out MeterPointID, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<int>(numRows), ObjectPool.ArrayDestrutor<int>(),
                                   out SegmentID, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte>(numRows), ObjectPool.ArrayDestrutor<byte>(),
                                   out MeterIndex, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<DateTime>(numRows), ObjectPool.ArrayDestrutor<DateTime>(),
                                   out Timestamp, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(),
                                   out VWaves50kHz, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(),
                                   out IWaves50kHz, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(),
                                   out VWaves500kHz, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(),
                                   out IWaves500kHz, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(),
                                   out VWaves5MHz, numRows));
        _disposableItems.Add(
            ObjectPool.GetPoolItem(ObjectPool.ArrayConstructor<byte[]>(numRows), ObjectPool.ArrayDestrutor<byte[]>(),
                                   out IWaves5MHz, numRows));
        MaxRow = numRows;
    }

    /// <summary>
    /// Not serialized; a deserializer that does not run field initializers leaves it null, which
    /// Dispose checks for.
    /// </summary>
    [NonSerialized] [System.Text.Json.Serialization.JsonIgnore] [System.Xml.Serialization.XmlIgnore]
    private List<IDisposable> _disposableItems = new List<IDisposable>();

    /// <summary>
    /// Lets callers attach further resources that Dispose will dispose along with the pooled
    /// arrays.
    /// </summary>
    public void AddDisposableItem(IDisposable item)
    {
        _disposableItems.Add(item);
    }

    public void Dispose()
    {
        if (_disposableItems is null) return;
        foreach (var obj in _disposableItems)
        {
            obj.Dispose();
        }
        // Clearing the list stops a second Dispose from disposing the same items again.
        _disposableItems.Clear();
    }
}
