/*
 * Checks that meter point data survives a PQDif round trip and that damaged files fail with the
 * right exception. MeterPoint builds one fixed meter point with a ten-minute trend, a sag event, a
 * four-sample waveform and a cycle trend. Encode turns it into file bytes. The round-trip tests
 * decode those bytes and compare each field with the values MeterPoint set. Other tests stop at
 * the intermediate container and edit it before finishing the encoding, or overwrite bytes of a
 * finished file before decoding it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts;
using PQDif.Codec;
using PQDif.Data;
using PQDif.Exceptions;
using PQDif.Tag;
using Xunit;

namespace Osprey.Tests.PQDif
{
    public class PQDifCodecTests
    {
        /// <summary>
        /// Fixed base time for every timestamp, so that decoded times can be compared exactly with
        /// the ones MeterPoint wrote.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 3, 1, 10, 0, 0);

        // The topology enum is not named: other parts still compile their own copy of it.
        private static T Named<T>(T sample, string name) where T : struct => (T)Enum.Parse(typeof(T), name);

        /// <summary>
        /// Builds a new meter point on each call, so a test may change the result without affecting
        /// the other tests.
        /// </summary>
        private static PQDifMeterPointRecord MeterPoint()
        {
            var mp = new PQDifMeterPointRecord
            {
                MeterPointName = "Feeder 1",
                Frequency = 50,
                VoltageLevel = 400,
                InstrumentSerialNumber = "SN-42",
                InstrumentManufacturer = PQDifTagOptions.AllOptions.TagVendorIDOptions.ID_VENDOR_JALTENIA,
                EffectiveFrom = T0.AddDays(-1),
            };
            // Named ignores the value of its sample argument and uses it only to infer the enum
            // type; Enum.Parse throws if "Star" is not a member of that enum.
            mp.Topology = Named(mp.Topology, "Star");

            // Trend channels: two 10-minute records.
            for (int i = 0; i < 2; i++)
            {
                // FREQUENCY and V_RMS[0] grow by one per record, so the second record (i = 1)
                // holds 51.01 and 231.5, as the round-trip test asserts.
                var rec = new PQDifTrendRecord { Timestamp = T0.AddMinutes(10 * i), FREQUENCY = 50.01 + i };
                rec.V_RMS[0] = 230.5 + i;
                rec.V_RMS[1] = 229.5;
                mp.TenMinTrend.TrendRecords.Add(rec);
            }

            // Event channel (magnitude/duration), with a waveform and a cycle trend.
            var ev = new PQDifEventRecord
            {
                Name = "Dip L1",
                Monitor = Monitors.Channel1Volt,
                Category = PQDifTagOptions.AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SAG,
                StartTimestamp = T0.AddMinutes(5),
                Duration = TimeSpan.FromMilliseconds(500),
                MinMagnitude = 180.25,
                EffectiveFrom = mp.EffectiveFrom,
            };
            // With a start at T0 plus 5 minutes and a 500 ms duration, the end falls at T0 plus 5
            // minutes 0.5 seconds.
            ev.EndTimestamp = ev.StartTimestamp + ev.Duration;
            // Only the first channel triggers and only its lower threshold is set; the decoder
            // must return the other three triggers as false.
            ev.ChannelTriggers[0] = true;
            ev.LowerThreshold[0] = 207;

            // SamplePeriod is 1000 ticks, which matches the spacing of the sample timestamps
            // below; the test checks that it comes back unchanged.
            var wave = new PQDifWaveform { StartTimestamp = ev.StartTimestamp, SamplePeriod = TimeSpan.FromTicks(1000) };
            for (int i = 0; i < 4; i++)
            {
                var sample = new PQDifWaveformRecord { Timestamp = ev.StartTimestamp.AddTicks(1000 * i) };
                // With i = 0..3, V_INST[0] takes the values -150, -50, 50 and 150, and V_INST[1]
                // takes 0, -3.5, -7 and -10.5.
                sample.V_INST[0] = 100.0 * i - 150;
                sample.V_INST[1] = -3.5 * i;
                // The records are keyed by their own timestamp, and EndTimestamp is updated in
                // each pass so that it ends on the last sample.
                wave.WaveformRecords.Add(sample.Timestamp, sample);
                wave.EndTimestamp = sample.Timestamp;
            }
            ev.AddWaveform(wave);

            for (int i = 0; i < 2; i++)
            {
                // Two cycle-trend records 20 ms apart, holding 181.5 and 182.5 in V_RMS[0].
                var rec = new PQDifTrendRecord { Timestamp = ev.StartTimestamp.AddMilliseconds(20 * i) };
                rec.V_RMS[0] = 181.5 + i;
                ev.CycleTrend.TrendRecords.Add(rec);
            }

            mp.Events.Add(ev);
            return mp;
        }

        private static byte[] Encode() => PQDifCodec.Encode("test.pqd", new[] { MeterPoint() }, 1000);

        [Fact]
        public void EncodeThenDecode_GivesBackTrendEventAndWaveformChannels()
        {
            // This test writes the bytes to a temporary file so that it exercises Decode with a
            // file path; the finally block deletes the file even when an assertion fails.
            var file = System.IO.Path.GetTempFileName();
            try
            {
                System.IO.File.WriteAllBytes(file, Encode());
                var mp = Assert.Single(PQDifCodec.Decode(file));

                Assert.Equal("Feeder 1", mp.MeterPointName);
                Assert.Equal("Star", mp.Topology.ToString());
                Assert.Equal(50m, mp.Frequency);
                Assert.Equal(400m, mp.VoltageLevel);
                Assert.Equal("SN-42", mp.InstrumentSerialNumber);
                Assert.Equal(PQDifTagOptions.AllOptions.TagVendorIDOptions.ID_VENDOR_JALTENIA, mp.InstrumentManufacturer);

                // trend
                Assert.Equal(new[] { T0, T0.AddMinutes(10) }, mp.TenMinTrend.TrendRecords.Select(r => r.Timestamp).OrderBy(t => t));
                var second = mp.TenMinTrend.TrendRecords.Single(r => r.Timestamp == T0.AddMinutes(10));
                Assert.Equal(231.5, second.V_RMS[0]);
                Assert.Equal(229.5, second.V_RMS[1]);
                Assert.Equal(51.01, second.FREQUENCY);

                // event
                var ev = mp.Events.Single(e => e.Monitor == Monitors.Channel1Volt);
                Assert.Equal("Dip L1", ev.Name);
                Assert.Equal(PQDifTagOptions.AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SAG, ev.Category);
                Assert.Equal(T0.AddMinutes(5), ev.StartTimestamp);
                Assert.Equal(TimeSpan.FromMilliseconds(500), ev.Duration);
                Assert.Equal(180.25, ev.MinMagnitude);
                // ChannelTriggers must come back with exactly four entries, and only the first of
                // them set.
                Assert.Equal(new[] { true, false, false, false }, ev.ChannelTriggers);
                Assert.Equal(207, ev.LowerThreshold[0]);
                Assert.Equal(T0.AddDays(-1), ev.EffectiveFrom);

                // waveform
                var wave = Assert.Single(ev.Waveforms.Values);
                Assert.Equal(TimeSpan.FromTicks(1000), wave.SamplePeriod);
                // Sorting the samples by timestamp restores the order they were written in, so
                // index 3 is the sample with V_INST[1] = -10.5.
                var samples = wave.WaveformRecords.Values.OrderBy(r => r.Timestamp).ToList();
                Assert.Equal(new double?[] { -150, -50, 50, 150 }, samples.Select(s => s.V_INST[0]));
                Assert.Equal(-10.5, samples[3].V_INST[1]);

                // cycle trend of the event
                Assert.Equal(new double?[] { 181.5, 182.5 }, ev.CycleTrend.TrendRecords.OrderBy(r => r.Timestamp).Select(r => r.V_RMS[0]));

                // The decoder turns the periodic trend observation into a power quality event.
                Assert.Equal("10 Minute Trend", mp.Events.Single(e => e.Monitor == Monitors.PowerQuality).Name);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void TrendWithoutIntervalTakesItsPeriodFromTheTimestamps()
        {
            var mp = MeterPoint();
            for (int i = 0; i < 3; i++)
            {
                var rec = new PQDifTrendRecord { Timestamp = T0.AddSeconds(3 * i), FREQUENCY = 50 };
                rec.V_RMS[0] = 230 + i;
                mp.ThreeSecTrend.TrendRecords.Add(rec);
            }

            // A file from another writer may give no interval; then the spacing of the timestamps sets the trend.
            var container = PQDifDataEncoder.Encode("test.pqd", new[] { mp }, 1000);
            // Clears the interval on every series of every channel in every data source. The
            // decoder then has only the timestamp spacing, 3 seconds here, to place the records in
            // the three-second trend.
            foreach (var series in container.TagRecDataSource.SelectMany(d => d.TagOneChannelDefn).SelectMany(c => c.TagOneSeriesDefn))
            {
                series.TagProbInterval = null;
            }

            // The edited container goes through the logical and the physical encoder by hand,
            // which gives the bytes that PQDifCodec.Encode would produce.
            var back = Assert.Single(PQDifCodec.Decode(PQDifPhysicalEncoder.Encode(PQDifLogicalEncoder.Encode(container))));

            // The three records, 3 seconds apart and holding 230, 231 and 232, must all land in
            // ThreeSecTrend.
            Assert.Equal(new double?[] { 230, 231, 232 }, back.ThreeSecTrend.TrendRecords.OrderBy(r => r.Timestamp).Select(r => r.V_RMS[0]));
        }

        [Fact]
        public void CrestFactorMeanMinAndMaxOfAMeterWithCurrentAreDecodedBack()
        {
            var mp = MeterPoint();
            // Both flags are set before encoding; the assertion then expects the mean, min and max
            // crest factor of channel 0 in the first decoded record.
            mp.CurrentEnabled = true;
            mp.TenMinTrend.MinMaxEnabled = true;
            foreach (var rec in mp.TenMinTrend.TrendRecords)
            {
                rec.CREST_FACTOR[0] = 1.5;
                rec.CREST_FACTOR_MIN[0] = 1.25;
                rec.CREST_FACTOR_MAX[0] = 1.75;
            }

            var back = Assert.Single(PQDifCodec.Decode(PQDifCodec.Encode("test.pqd", new[] { mp }, 1000))).TenMinTrend.TrendRecords.First();

            Assert.Equal(new double?[] { 1.5, 1.25, 1.75 }, new[] { back.CREST_FACTOR[0], back.CREST_FACTOR_MIN[0], back.CREST_FACTOR_MAX[0] });
        }

        [Fact]
        public void TrendFlagChannelsAreWrittenUnderTheirColumnNames()
        {
            var container = PQDifDataEncoder.Encode("test.pqd", new[] { MeterPoint() }, 1000);

            // Collects the name of every channel definition in the container, so the test can
            // check for the flag columns without looking at their data.
            var names = container.TagRecDataSource.SelectMany(d => d.TagOneChannelDefn).Select(c => c.TagChannelName).ToList();

            Assert.Contains("IEC_CONF_FLAG", names);
            Assert.Contains("IEC_FLICKER_LT_FLAG", names);
        }

        [Fact]
        public void TrendCsvRowsHaveAsManyCellsAsTheHeaderUnderACommaCulture()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma. A number formatted with the current
            // culture would then add a cell to a comma-split row, and the row would no longer
            // match the header.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var rec = new PQDifTrendRecord { Timestamp = T0, FREQUENCY = 50.01 };
                rec.V_RMS[0] = 230.5;
                // K_FACTOR_MAX gets 1.5, 2.5, 3.5 and 4.5. Index 3 holds 4.5, and its column is
                // named with a 1-based suffix, K_FACTOR_MAX_4.
                for (int i = 0; i < 4; i++) rec.K_FACTOR_MAX[i] = 1.5 + i;

                // Empty entries are dropped so that a trailing newline does not count as a line;
                // what remains must be one header line and one data line.
                string[] lines = rec.ToStringCSV(new[] { rec }).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                Assert.Equal(2, lines.Length);
                string[] header = lines[0].Split(','), row = lines[1].Split(',');
                Assert.Equal(header.Length, row.Length);
                Assert.Equal("50.01", row[Array.IndexOf(header, "FREQUENCY")]);
                Assert.Equal("4.5", row[Array.IndexOf(header, "K_FACTOR_MAX_4")]);
            }
            finally
            {
                // CurrentCulture belongs to the running thread, so it is restored here to keep
                // later tests on the same thread unaffected.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Reads the 32-bit integer stored at byte 40 of the file; the tests use it as the byte
        /// offset at which the second record starts.
        /// </summary>
        private static int SecondRecordPosition(byte[] file) => BitConverter.ToInt32(file, 40);

        [Fact]
        public void BadChecksumOfCompressedRecord_IsInvalidBody()
        {
            byte[] file = Encode();
            // XOR with 0xFF flips every bit of one byte inside the second record, so its stored
            // checksum no longer matches its content.
            file[SecondRecordPosition(file) + 64 + 10] ^= 0xFF;

            Assert.Throws<PQDifInvalidBodyException>(() => PQDifCodec.Decode(file));
        }

        [Fact]
        public void UnknownRecordTag_IsInvalidHeader()
        {
            byte[] file = Encode();
            // Overwrites the 16 bytes at offset 16 of the second record with a random GUID;
            // decoding must then fail on the header.
            Guid.NewGuid().ToByteArray().CopyTo(file, SecondRecordPosition(file) + 16);

            Assert.Throws<PQDifInvalidHeaderException>(() => PQDifCodec.Decode(file));
        }

        [Fact]
        public void UnknownElementTag_IsKeptWithoutName()
        {
            byte[] file = Encode();
            // The container is not compressed; its first element (the version info) gets an unknown tag.
            Guid.NewGuid().ToByteArray().CopyTo(file, 64 + 4);

            // The physical decoder keeps an element whose tag it does not know and leaves its tag
            // as null. The full decode that follows must still recover the meter point name.
            var records = PQDifPhysicalDecoder.Decode(file);
            Assert.Null(records[0].Collection.Elements[0].ElementPQDifTag);
            Assert.Equal("Feeder 1", Assert.Single(PQDifCodec.Decode(file)).MeterPointName);
        }
    }
}
