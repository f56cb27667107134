/*
 * Exercises the data-contract types end to end: JSON and binary-formatter round trips, blob
 * decoding driven by text specs, harmonic masking, CSV quoting, wave decompression, COMTRADE
 * export, LZ4, pooled streams, validation and cancelable threads. Most tests build a contract by
 * hand, push it through one encode or decode path and assert on specific cells, so each assertion
 * pins one rule of that path. The private helpers TrendRecord and Transposed build the raw byte
 * layouts that the decoders expect, and TrendRecord must stay in step with the TrendSpec lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using LZ4Sharp;
using Newtonsoft.Json;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.FileFormats;
using Osprey.Common.DataContracts.Framework;
using Xunit;

namespace Osprey.Tests.Contracts
{
    public class DataContractsTests
    {
        /// <summary>
        /// Record spec shared by two tests: an Int64 timestamp, two ignored bytes, then two Int16
        /// voltage fields and two Int16 current fields, each expanded into columns with a _0 and _1
        /// suffix. That gives 8 + 2 + 4 + 4 = 18 bytes per record, which TrendRecord writes and the
        /// RecordLength assertion expects.
        /// </summary>
        private static readonly string[] TrendSpec =
        {
            "# one 10-minute trend record",
            "Type TrendRms",
            "Field Timestamp, Int64",
            "Skip 2",
            "Field VRms, Int16, Voltage, 2",
            "Field IRms, Int16, Current, 2"
        };

        [Fact]
        public void DuoData_RoundTripsThroughDuoDataConverter()
        {
#pragma warning disable 618
            // Warning 618 is the obsolete-member warning, suppressed only around this initializer.
            var duo = new DuoData
            {
                FrequencyData = new MDATA_10SF(2),
                BillingData = new BillingMeterTable(1),
                RemainingTrends = 7,
                DataDatabaseId = Guid.NewGuid()
            };
#pragma warning restore 618
            // Values go into non-zero indexes so the round trip is shown to keep each array's
            // position and not only its first element.
            duo.FrequencyData.M_FREQUENCY[1] = 49.98;
            duo.FrequencyData.IecFlagged[1] = 1;
            duo.BillingData.BillingID[0] = 42;
            duo.BillingData.WhDouble[0] = 1234.5;

            // The same converter instance must be passed to both calls, because DuoData is written
            // and read only through it.
            var json = JsonConvert.SerializeObject(duo, DuoDataConverter.Instance);
            var back = JsonConvert.DeserializeObject<DuoData>(json, DuoDataConverter.Instance);

            Assert.Equal(7, back.RemainingTrends);
            Assert.Equal(duo.DataDatabaseId, back.DataDatabaseId);
            Assert.Equal(49.98, back.FrequencyData.M_FREQUENCY[1]);
            Assert.Equal(1, back.FrequencyData.IecFlagged[1]);
            Assert.Equal(42, back.BillingData.BillingID[0]);
            Assert.Equal(1234.5, back.BillingData.WhDouble[0]);
        }

        [Fact]
        public void TableData_DecodedByBlobDecoder_RoundTripsThroughBinaryFormatter()
        {
            // The decoder parses TrendSpec into column names, types and byte offsets;
            // TableDataHandler.Create then makes a one-row table with those columns.
            var decoder = BlobDecoder.CreateDecoder(TrendSpec);
            var table = TableDataHandler.Create(1, decoder);
            var scale = new ScaleFactors(new[] { 1f, 2f, 1f, 1f }, new[] { 10f, 10f, 10f, 10f }, Enumerable.Repeat(CurrentSensorTypes.CurrentSensor, 4).ToArray(), 660, 660, 6.5, 6.5, 1.5, 1.5);
            // The last argument true makes the current fields get decoded here; the next test
            // passes false and gets null current cells.
            decoder.Decode(new BinaryReader(new MemoryStream(TrendRecord(123456789L, 1000, 2000, 30, 40))), table, 0, scale, true);

            // BinaryFormatter serializes the whole decoded table, so the column lookup and the
            // typed cells must survive serialization.
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, table);
            stream.Position = 0;
            var back = (TableData)formatter.Deserialize(stream);

            // Sorting the lookup by column index shows the decoded column order: the timestamp,
            // then the voltage pair, then the current pair, with no column for the skipped bytes.
            Assert.Equal(new[] { "Timestamp", "VRms_0", "VRms_1", "IRms_0", "IRms_1" }, back.ColumnLookup.OrderBy(x => x.Value).Select(x => x.Key));
            Assert.Equal(123456789L, back.GetCellValue<long>("Timestamp", 0));
            // The raw 2000 for VRms channel 1 comes back scaled by channel 1's voltage factor, so
            // decoding applies ScaleFactors and does not store the digital value.
            Assert.Equal(scale.DigitalToVoltage(2000, 1), back.VRms<float>(1));
            Assert.Equal(scale.DigitalToCurrent(30, 0), back.IRms<float>(0));
            Assert.True(back.HasCurrentData());
        }

        [Fact]
        public void BlobDecoder_WithoutCurrentData_ReadsCurrentBytesButLeavesThemNull()
        {
            var decoder = BlobDecoder.CreateDecoder(TrendSpec);
            // The expected 3 matches the three columns ahead of the current block: Timestamp,
            // VRms_0 and VRms_1.
            Assert.Equal(3, decoder.NumVoltageFields);
            Assert.Equal(2 + 8 + 8, decoder.RecordLength);

            var table = TableDataHandler.Create(2, decoder);
            // Two 18-byte records are placed back to back, and one reader serves both Decode
            // calls. Each call must use up exactly one record so that the second call starts on
            // the timestamp of record 2.
            var reader = new BinaryReader(new MemoryStream(TrendRecord(1, 10, 20, 30, 40).Concat(TrendRecord(2, 11, 21, 31, 41)).ToArray()));
            decoder.Decode(reader, table, 0, ScaleFactors.UnityFactorsWithCurrent, false);
            decoder.Decode(reader, table, 1, ScaleFactors.UnityFactorsWithCurrent, false);

            // With current decoding off, the current bytes are still read so that the next record
            // lines up, but IRms cells stay null.
            Assert.Null(table.GetCellValue("IRms_0", 0));
            Assert.Equal(21f, table.VRms<float>(1, 1));
            Assert.Equal(2L, table.GetCellValue<long>("Timestamp", 1));
            // A spec made of a single field line is refused with a plain Exception.
            Assert.Throws<Exception>(() => BlobDecoder.CreateDecoder(new[] { "Field VRms, Int16" }));
        }

        [Fact]
        public void BlobDecoder_DecodeHarmonics_MaskDropsRowsWithinLimits()
        {
            // In the harmonic spec, each row is a harmonic number followed by four
            // single-precision voltage percentages, one per phase.
            var decoder = BlobDecoder.CreateDecoder(new[] { "Type HarmRms", "Field HarmonicNumber, Int16", "Field VPercentageDeclared, Single, None, 4" });
            var blob = new MemoryStream();
            var writer = new BinaryWriter(blob);
            // The leading ushort gives the number of rows that follow, here 3.
            writer.Write((ushort)3);
            foreach (var (harmonic, percent) in new[] { (0, 100f), (3, 0.1f), (5, 9f) })
            {
                writer.Write((short)harmonic);
                for (var phase = 0; phase < 4; phase++) writer.Write(percent);
            }

            // Every voltage harmonic limit is 1 percent. Harmonic 3 at 0.1 percent stays within
            // its limit and is dropped. Harmonic 0 at 100 percent and harmonic 5 at 9 percent
            // exceed their limits and are kept.
            var mask = new HarmonicMask(true);
            var limits = Enumerable.Repeat(1f, 64).ToArray();
            mask.VoltageHarmLimit = limits;
            // The 5 passed here comes back as the MeterPointID of the result, as asserted below.
            var harmonics = decoder.DecodeHarmonics(blob.ToArray(), mask, null, false, false, new DateTime(2024, 1, 1), 5, 6);

            var rows = harmonics.GetAllData(decoder);
            Assert.Equal(new object[] { (short)0, (short)5 }, rows.Select(x => x[0]));
            // Row 1 is harmonic 5, and its phase-2 column VPercentageDeclared_2 holds the 9
            // written for every phase.
            Assert.Equal(9f, rows[1][decoder.GetSourceFieldLookup()["VPercentageDeclared_2"]]);
            Assert.Equal(5, harmonics.MeterPointID);
        }

        [Fact]
        public void HarmonicsDataTransfer_ApplyDownloadMask_InterHarmonicsWithoutCurrentUseVoltageOnly()
        {
            // Data is stored by column: each inner list is one column, and the lookups map column
            // names to indexes into those lists. Column 0 holds the harmonic numbers.
            var harmonics = new HarmonicsDataTransfer
            {
                ColumnFieldLookup = new Dictionary<string, int> { { "HarmonicNumber", 0 } },
                InterHarmColumnFieldLookup = new Dictionary<string, int> { { "HarmonicNumber", 0 } },
            };
            harmonics.HarmColumnData.Add(new List<object> { (short)3 });
            harmonics.InterHarmColumnData.Add(new List<object> { (short)1, (short)2 });
            for (var phase = 0; phase < 4; phase++)
            {
                // Each column's index is taken from the list count before the add, so the lookup
                // points at the column added next.
                harmonics.ColumnFieldLookup["VPercentageDeclared_" + phase] = harmonics.HarmColumnData.Count;
                harmonics.HarmColumnData.Add(new List<object> { 0.1f });
                harmonics.ColumnFieldLookup["IRms_" + phase] = harmonics.HarmColumnData.Count;
                harmonics.HarmColumnData.Add(new List<object> { 0.1f });
                harmonics.InterHarmColumnFieldLookup["VPercentageDeclared_" + phase] = harmonics.InterHarmColumnData.Count;
                // Interharmonic rows 1 and 2 have a voltage of 0.1 and 5 percent on every phase,
                // and there are no interharmonic current columns at all.
                harmonics.InterHarmColumnData.Add(new List<object> { 0.1f, 5f });
            }
            var mask = new HarmonicMask(true) { VoltageInterHarmLimit = 1, CurrentInterHarmLimit = 1 };
            mask.VoltageHarmLimit = Enumerable.Repeat(1f, 64).ToArray();
            mask.CurrentHarmLimit = Enumerable.Repeat(1f, 64).ToArray();

            // With all values at 0.1 against limits of 1, the single harmonic row is within limits
            // and is removed. For interharmonics, only the voltage columns decide, so row 1 (0.1)
            // is dropped and row 2 (5) is kept.
            harmonics.ApplyDownloadMask(mask, harmonics.ColumnFieldLookup, harmonics.InterHarmColumnFieldLookup);

            Assert.Empty(harmonics.HarmColumnData[0]);
            Assert.Equal(new object[] { (short)2 }, harmonics.InterHarmColumnData[0]);
        }

        [Fact]
        public void HarmonicsDataTransfer_ColumnWithALaterNullIsWrittenByBothJsonConverters()
        {
            var harmonics = new HarmonicsDataTransfer
            {
                ColumnFieldLookup = new Dictionary<string, int> { { "HarmonicNumber", 0 }, { "IRms_0", 1 } },
                InterHarmColumnFieldLookup = new Dictionary<string, int>(),
            };
            harmonics.HarmColumnData.Add(new List<object> { (short)1, (short)2 });
            // The null in the second row is the case under test: a column whose first value fixes
            // its type, followed by a null cell.
            harmonics.HarmColumnData.Add(new List<object> { 1.5f, null });

            var newton = JsonConvert.DeserializeObject<HarmonicsDataTransfer>(JsonConvert.SerializeObject(harmonics, HarmonicsDataTransferConverterNewton.Instance), HarmonicsDataTransferConverterNewton.Instance);
            // Newtonsoft reads the float 1.5 back as a double and keeps the null in its place.
            Assert.Equal(new object[] { 1.5, null }, newton.HarmColumnData[1]);
            var options = new System.Text.Json.JsonSerializerOptions { Converters = { HarmonicsDataTransferConverter.Instance } };
            // The System.Text.Json converter keeps the Int16 type of the harmonic-number column
            // and keeps the trailing null.
            var text = System.Text.Json.JsonSerializer.Deserialize<HarmonicsDataTransfer>(System.Text.Json.JsonSerializer.Serialize(harmonics, options), options);
            Assert.Equal(new object[] { (short)1, (short)2 }, text.HarmColumnData[0]);
            Assert.Null(text.HarmColumnData[1][1]);
        }

        [Fact]
        public void MeteringConfig_KeepsRatedCurrentsWithAZeroChannelAndValidatesCtRatios()
        {
            var config = new MeteringConfig { AttributeValidator = new ByAttributeValidator(), IsNotifying = true, CtRatios = new[] { 100f, 100f, 100f, 50f } };
            // Rated currents are set after notification is on, and a zero on the fourth channel is
            // kept as it is and not replaced.
            config.RatedCurrents = new[] { 5f, 5f, 5f, 0f };

            Assert.Equal(new[] { 5f, 5f, 5f, 0f }, config.RatedCurrents);
            // The indexer returns the validation message key for a property, or null when the
            // value is valid.
            Assert.Null(config["CtRatios"]);
            // A negative ratio on one channel is enough for the indexer to report the error key
            // for CtRatios.
            config.CtRatios = new[] { 100f, -5f, 100f, 50f };
            Assert.Equal("MeterPoint_000008", config["CtRatios"]);
        }

        [Fact]
        public void MeterPointsMeterTable_WriteToCsv_QuotesANameHoldingTheSeparator()
        {
            var table = new MeterPointsMeterTable(1);
            table.MeterPointID[0] = 7;
            // The name contains the comma separator and the description contains quotes. Both must
            // be quoted, and inner quotes are doubled as in common CSV.
            table.MeterPointName[0] = "Feeder 1, north";
            table.Description[0] = "say \"hi\"";
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                table.WriteToCsv(writer, ",");
            }

            // Only the first line is checked, and StartsWith leaves the later columns of the row
            // unchecked.
            var line = System.Text.Encoding.UTF8.GetString(stream.ToArray()).Split('\n')[0];
            Assert.StartsWith("7,\"Feeder 1, north\",\"say \"\"hi\"\"\",", line);
        }

        [Fact]
        public void SysLogEventTable_WriteCsvRow_QuotesAMessageHoldingACommaOrAQuote()
        {
            var table = new SysLogEventTable(1);
            table.Thread[0] = "Main";
            table.Message[0] = "Disk full, retrying";
            table.ExceptionMessage[0] = "say \"hi\"";
            table.Username[0] = "admin";
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                table.WriteCsvRow(writer, 0);
            }

            var line = System.Text.Encoding.UTF8.GetString(stream.ToArray()).Split('\n')[0];
            // The row ends with the thread, the quoted message, the quoted exception text with
            // doubled quotes, the user name and two empty fields. TrimEnd removes a carriage
            // return left by WriteLine.
            Assert.EndsWith(",Main,\"Disk full, retrying\",\"say \"\"hi\"\"\",admin,,", line.TrimEnd('\r'));
        }

        [Fact]
        public void PQEventTable_WriteCsvRow_QuotesAMessageHoldingAComma()
        {
            var table = new PQEventTable(1);
            table.MeterPointID[0] = 7;
            table.SegmentID[0] = 3;
            table.Message[0] = "Dip, phase 1";
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
            {
                table.WriteCsvRow(writer, 0);
            }

            var line = System.Text.Encoding.UTF8.GetString(stream.ToArray()).Split('\n')[0];
            // The message is quoted because it contains a comma, and the row ends with one empty
            // field after it.
            Assert.EndsWith(",7,3,\"Dip, phase 1\",", line.TrimEnd('\r'));
        }

        [Fact]
        public void HyperWaves_DecodeBinary_RebuildsTheTenTimesLayer()
        {
            // Two base samples per channel at 50 kHz, each followed by ten deltas at 500 kHz.
            var baseSamples = new short[2 * WaveParser.HyperWaveChannels];
            // The values run from -300 upward, so some samples are negative and their high bytes
            // depend on sign extension.
            for (var i = 0; i < baseSamples.Length; i++) baseSamples[i] = (short)(100 * i - 300);
            var deltas = new short[baseSamples.Length * 10];
            for (var i = 0; i < deltas.Length; i++) deltas[i] = (short)(i % 10);

            // Both layers are stored as transposed bytes and then zlib-compressed. The current
            // arguments are null, so the call returns null currents.
            var (voltages, currents) = HyperWavesTable.DecodeBinary(
                ZlibStream.CompressBuffer(Transposed(baseSamples)), ZlibStream.CompressBuffer(Transposed(deltas)), null, null, null, null);

            Assert.Null(currents);
            // Each base sample expands into ten samples, so 2 base samples give 20 per channel.
            Assert.Equal(20, voltages[2].Length);
            // Channel 2, base sample 1 is baseSamples[1 * 4 + 2]; its sample j adds delta ((10 + j) * 4 + 2) % 10.
            Assert.Equal(baseSamples[6] + (13 * 4 + 2) % 10, voltages[2][13]);
            Assert.Equal(baseSamples[0], voltages[0][0]);
            // A delta layer of only three samples does not match the base layer, and decompression
            // throws.
            Assert.Throws<Exception>(() => WaveParser.Decompress10XWaveShort(WaveParser.InverseTransposeShort(Transposed(baseSamples)), Transposed(new short[3])));
        }

        [Fact]
        public void BufferPoolMemoryStream_CopiesAndEncryptsInPlace()
        {
            // 200000 bytes with a repeating pattern give the copy and cipher steps a large input
            // whose content is easy to check byte for byte.
            var data = Enumerable.Range(0, 200000).Select(x => (byte)(x * 7)).ToArray();
            var token = new CancellationTokenSource();
            using var stream = new BufferPoolMemoryStream();
            var source = new MemoryStream(data);
            var read = 0;
            while (read < data.Length)
            {
                // CopyFrom returns the number of bytes it copied, and one call may copy fewer than
                // asked, so the loop keeps going until the whole input is in.
                read += stream.CopyFrom(source, TimeSpan.FromSeconds(5), token, data.Length - read);
            }

            Assert.Equal(data.Length, stream.Length);
            stream.Position = 100;
            var target = new MemoryStream();
            // Copying starts at the current position and stops after the count given, so exactly
            // bytes 100 to 1099 are copied.
            stream.CopyTo(target, TimeSpan.FromSeconds(5), token, 1000);
            Assert.Equal(data.Skip(100).Take(1000), target.ToArray());

            using var aes = Aes.Create();
            // 200000 is a multiple of the 16-byte AES block, so the default PKCS7 padding adds one
            // whole block. The ciphertext is 200016 bytes, which is why the length changes.
            stream.Crypt(aes.CreateEncryptor(), false);
            Assert.Equal(0, stream.Position);
            Assert.NotEqual(data.Length, stream.Length);
            stream.Crypt(aes.CreateDecryptor(), true);
            var all = new MemoryStream();
            // No seek comes before this copy, so the round trip also shows that decryption leaves
            // the stream positioned at its start.
            stream.CopyTo(all, TimeSpan.FromSeconds(5), token);
            Assert.Equal(data, all.ToArray());

            token.Cancel();
            stream.Position = 0;
            // A cancelled token makes CopyTo throw OperationCanceledException.
            Assert.Throws<OperationCanceledException>(() => stream.CopyTo(new MemoryStream(), TimeSpan.FromSeconds(5), token));
        }

        [Fact]
        public void MeterPoint_ValidationReportsNameAndDescriptionMessages()
        {
            // Validation messages come through the indexer only while an AttributeValidator is set
            // and IsNotifying is true.
            var meterPoint = new MeterPoint { AttributeValidator = new ByAttributeValidator(), IsNotifying = true, Name = "Feeder 1", Description = "ok" };
            Assert.Null(meterPoint["Name"]);

            // A 101-character name and a 2001-character description each produce their own message
            // key.
            meterPoint.Name = new string('x', 101);
            meterPoint.Description = new string('d', 2001);
            Assert.Equal("MeterPoint_000002", meterPoint["Name"]);
            Assert.Equal("MeterPoint_000003", meterPoint["Description"]);
            // Error also contains the name's key, so it gathers messages from several properties.
            Assert.Contains("MeterPoint_000002", meterPoint.Error);

            meterPoint.Name = "Feeder 2";
            Assert.Null(meterPoint["Name"]);
        }

        [Fact]
        public void Comtrade_EncodeTable_WritesABinaryFileThatReadsBack()
        {
            var start = new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc);
            // The rows are 10 minutes apart and the third voltage is NaN, which is stored as a
            // null cell, so the export has a gap to encode.
            var table = new TableData(new[] { "Timestamp", "VRms_0", "Frequency" }, 0);
            var volts = new[] { 230.5, 231.25, double.NaN };
            for (var i = 0; i < 3; i++)
            {
                table.AddRow(new object[] { DuoData.ConvertTimestamp(start.AddMinutes(10 * i)), double.IsNaN(volts[i]) ? null : (object)volts[i], 50.0 });
            }

            var meterConfig = new MeterConfig { MeterPointName = "Station", VoltageLevel = 230, SupplyFrequencyDouble = 50 };
            var output = new MemoryStream();
            // The timestamp column is not exported as a channel, so only VRms_0 and Frequency
            // become analog channels.
            var cfg = Comtrade.EncodeTable("1234", meterConfig, table,
                new[] { MonitorParameterTypes.Voltage, MonitorParameterTypes.Voltage, MonitorParameterTypes.Frequency },
                new[] { "", "V", "Hz" }, output, GSF.COMTRADE.FileType.Binary, false, 0, 3);

            var lines = cfg.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The COMTRADE config starts with the station name, the recording device id and the
            // revision year. The next line gives 2 channels in total: 2 analog and 0 digital.
            Assert.Equal("Station,1234,1999", lines[0]);
            Assert.Equal("2,2A,0D", lines[1]);
            Assert.Equal("BINARY", lines[9]);
            // In a COMTRADE analog line, field 1 is the channel id, and fields 5 and 6 are the
            // multiplier a and the offset b, so a stored value x means a·x + b.
            var analog = lines[2].Split(',');
            Assert.Equal("VRms_0", analog[1]);
            var multiplier = double.Parse(analog[5], CultureInfo.InvariantCulture);
            var adder = double.Parse(analog[6], CultureInfo.InvariantCulture);

            // Records: sample number, microsecond offset, one Int16 per analog channel.
            var reader = new BinaryReader(new MemoryStream(output.ToArray()));
            // Each binary record has a 4-byte sample number, a 4-byte time offset and one Int16
            // for each of the 2 channels: 4 + 4 + 2·2 = 12 bytes, times 3 rows.
            Assert.Equal(3 * 12, reader.BaseStream.Length);
            for (var i = 0; i < 3; i++)
            {
                Assert.Equal((uint)(i + 1), reader.ReadUInt32());
                // Offsets are in microseconds: 10 minutes is 600000000, and row 2 at 1200000000
                // still fits in a uint.
                Assert.Equal((uint)(i * 600000000L), reader.ReadUInt32());
                var stored = reader.ReadInt16();
                // The missing voltage is written as short.MinValue, and every other value must
                // match within two decimals once scaled back.
                if (double.IsNaN(volts[i])) Assert.Equal(short.MinValue, stored);
                else Assert.Equal(volts[i], stored * multiplier + adder, 2);
                // This skips the Frequency channel of the record.
                reader.ReadInt16();
            }
        }

        [Fact]
        public void LZ4_CompressorsAndDecompressorAgreeBelowAndAbove64K()
        {
            // The sizes lie on either side of 64 KiB (65536 bytes), so both compressor paths are
            // run.
            foreach (var size in new[] { 5000, 200000 })
            {
                // Each byte value repeats three times and the pattern repeats every 753 bytes, so
                // the data always compresses.
                var data = Enumerable.Range(0, size).Select(x => (byte)((x / 3) % 251)).ToArray();
                var compressed = LZ4CompressorFactory.CreateNew().Compress(data);
                Assert.True(compressed.Length < data.Length);
                Assert.Equal(data, LZ4DecompressorFactory.CreateNew().Decompress(compressed));
                var known = new byte[size];
                // DecompressKnownSize fills a buffer the caller has already sized to the output
                // length.
                LZ4DecompressorFactory.CreateNew().DecompressKnownSize(compressed, known);
                Assert.Equal(data, known);
            }
        }

        [Fact]
        public void DuoData_WithAHyperWaveBlobOverOneMegabyte_RoundTripsThroughDuoDataConverter()
        {
            var duo = new DuoData { HyperWaves = new HyperWavesTable(1) };
            // Two million bytes in one blob puts the converter past one megabyte for a single
            // field.
            duo.HyperWaves.VWaves5MHz[0] = Enumerable.Range(0, 2000000).Select(x => (byte)(x % 251)).ToArray();

            var json = JsonConvert.SerializeObject(duo, DuoDataConverter.Instance);
            var back = JsonConvert.DeserializeObject<DuoData>(json, DuoDataConverter.Instance);

            Assert.Equal(duo.HyperWaves.VWaves5MHz[0], back.HyperWaves.VWaves5MHz[0]);
        }

        [Fact]
        public void DuoDataConverter_RefusesATypeOutsideTheContracts()
        {
            var harmonics = new HarmonicsDataTransfer();
            // A Hashtable is not one of the contract types, but it is put into a harmonic column
            // anyway.
            harmonics.HarmColumnData.Add(new List<object> { new System.Collections.Hashtable() });
            var duo = new DuoData { BlockData = new BlocksTable(1) };
            duo.BlockData.Harmonics[0] = harmonics;

            var json = JsonConvert.SerializeObject(duo, DuoDataConverter.Instance);

            // Writing succeeds and reading fails, and the exception message names the type that
            // was refused.
            var ex = Assert.Throws<SerializationException>(() => JsonConvert.DeserializeObject<DuoData>(json, DuoDataConverter.Instance));
            Assert.Contains("System.Collections.Hashtable", ex.Message);
        }

        [Fact]
        public void MeterMonitor_DisableFreqBlanking_RoundTripsThroughJson()
        {
            // Plain JsonConvert is used here with no custom converter.
            var json = JsonConvert.SerializeObject(new MeterMonitor { MonitorId = 20, DisableFreqBlanking = true });
            Assert.True(JsonConvert.DeserializeObject<MeterMonitor>(json).DisableFreqBlanking);
        }

        [Fact]
        public void MonitorConfig_ToMeterMonitor_KeepsTheTripLimits()
        {
            var prototype = new MonitorDefinition { MonitorId = 20, ParameterType = MonitorParameterTypes.Frequency, Channel = 0 };
            var config = new MonitorConfig { UpperLimit = 50.5f, UpperLimitTrip = 51f, LowerLimit = 49.5f, LowerLimitTrip = 49f };
            var meterConfig = new MeterConfig { SupplyFrequencyDouble = 50, DeclaredVoltage = new[] { 230, 230, 230, 230 }, VtRatios = new[] { 1f, 1f, 1f, 1f },
                CtRatios = new[] { 1f, 1f, 1f, 1f }, CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray() };

            // The trip limits (51 and 49) become the alarm thresholds of the monitor, not the
            // warning limits 50.5 and 49.5.
            var monitor = config.ToMeterMonitor(meterConfig, prototype);

            Assert.Equal(51f, monitor.UpperThresholdAlarm);
            Assert.Equal(49f, monitor.LowerThresholdAlarm);
        }

        [Fact]
        public void Waveform_FloatBlobWithTruncatedCurrent_KeepsVoltageAndLeavesCurrentNull()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // The blob holds an Int16, a double, eight voltage floats and one float of the current
            // block.
            writer.Write((short)2);
            writer.Write(0.5);
            for (var i = 0; i < 8; i++)
                writer.Write(100f + i);
            writer.Write(1f);
            var scaleFactors = new ScaleFactors();
            scaleFactors.SetUnity();

            var waveform = Waveform.FromBinary(stream.ToArray(), true, scaleFactors, (int)WaveformFormat.Float);

            // The eight voltage floats are two samples for each of four channels, so channel 3
            // gets the seventh and eighth values, 106 and 107.
            Assert.Equal(new[] { 106f, 107f }, waveform.VSamples[3]);
            // The current block holds one of its eight samples; it is not padded with zeros.
            Assert.Null(waveform.ISamples);
        }

        [Fact]
        public void ReadAtLeast_ThrowsWhenTheReadEndsAtOnceFaultedOrCanceled()
        {
            var closed = new MemoryStream(new byte[8]);
            closed.Dispose();
            // A failed read comes out as an AggregateException whose inner exception is the
            // stream's ObjectDisposedException.
            var faulted = Assert.Throws<AggregateException>(() => closed.ReadAtLeast(new byte[4], TimeSpan.FromSeconds(5), new CancellationTokenSource()));
            Assert.IsType<ObjectDisposedException>(faulted.InnerException);

            var cancelled = new CancellationTokenSource();
            cancelled.Cancel();
            // ThrowsAny also accepts types derived from OperationCanceledException.
            Assert.ThrowsAny<OperationCanceledException>(() => new MemoryStream(new byte[8]).ReadAtLeast(new byte[4], TimeSpan.FromSeconds(5), cancelled));
        }

        [Fact]
        public void CancelableThread_MadeWithoutATokenSource_HandsItsBodyTheSourceCancelSignals()
        {
            Osprey.Tests.Common.TestLogging.Ensure();
            CancellationTokenSource received = null;
            var started = new ManualResetEventSlim();
            // No token source is passed. The body records the source it is handed, signals that it
            // has started, and then blocks until that source is cancelled or 10 seconds pass.
            var thread = new CancelableThread(source => { received = source; started.Set(); source.Token.WaitHandle.WaitOne(10000); }, "no source given", null);
            thread.Start();
            Assert.True(started.Wait(10000));
            // Cancel signals the source the body is waiting on, so the body returns and Join can
            // succeed within the timeout.
            thread.Cancel();
            Assert.True(thread.Join(10000));
            // This takes the finished thread out of CancelableThread's registry.
            CancelableThread.Remove(thread.Thread);
            Assert.Same(thread.CancellationTokenSource, received);
        }

        /// <summary>
        /// Builds one 18-byte TrendSpec record in the same field order as the spec.
        /// </summary>
        private static byte[] TrendRecord(long timestamp, short v0, short v1, short i0, short i1)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(timestamp);
            // These two bytes fill the skipped slot. -1 makes it clear that skipped content has no
            // effect on the decoded cells.
            writer.Write((short)-1);
            writer.Write(v0);
            writer.Write(v1);
            writer.Write(i0);
            writer.Write(i1);
            return stream.ToArray();
        }

        /// <summary>Low bytes of all samples, then high bytes (the meter's stored form).</summary>
        private static byte[] Transposed(short[] samples)
        {
            var bytes = new byte[samples.Length * 2];
            for (var i = 0; i < samples.Length; i++)
            {
                // The cast keeps the low 8 bits, and the arithmetic shift gives the high byte with
                // the sign kept. For example, -300 is 0xFED4, so the low byte is 0xD4 and the high
                // byte is 0xFE.
                bytes[i] = (byte)samples[i];
                bytes[samples.Length + i] = (byte)(samples[i] >> 8);
            }

            return bytes;
        }
    }
}
