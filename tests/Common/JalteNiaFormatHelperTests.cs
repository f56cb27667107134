/*
 * Writes a DataTable, a row of values and a bool one after another into one stream through
 * JalteNiaFormatHelper, then reads them back in the same order with the matching Decode methods.
 * The write and read order must match, because each Decode call takes the next message from where
 * the previous one stopped. The tests cover a plain MemoryStream, a GZip stream and the types that
 * fractional and small row values come back as.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using Osprey.Common.Helpers;
using Xunit;

namespace Osprey.Tests.Common
{
    public class JalteNiaFormatHelperTests
    {
        [Fact]
        public void TableRowAndFlagReadBackInOrderFromFixedBlocks()
        {
            var table = new DataTable("Meters");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            // At 400 characters the name cannot fit in one 256-byte block, so the table's message
            // has to run over more than one block.
            table.Rows.Add(7, new string('m', 400));

            var stream = new MemoryStream();
            JalteNiaFormatHelper.SerializeNext(stream, table);
            JalteNiaFormatHelper.SerializeNext(stream, new object[] { 42, "O'Neil", DBNull.Value });
            JalteNiaFormatHelper.SerializeNext(stream, true);

            // Every message is padded out to whole 256-byte blocks, so the total length is a
            // multiple of 256.
            Assert.Equal(0, stream.Length % 256);
            stream.Position = 0;
            var read = JalteNiaFormatHelper.DecodeDataTable(stream, default);
            Assert.Equal(7, read.Rows[0]["Id"]);
            Assert.Equal(new string('m', 400), read.Rows[0]["Name"]);
            var values = JalteNiaFormatHelper.DecodeDataTableValues(stream);
            Assert.Equal("O'Neil", values[1]);
            Assert.Equal(DBNull.Value, values[2]);
            Assert.True(JalteNiaFormatHelper.DecodeBool(stream));
            // All three messages have been read, so a fourth read throws EndOfStreamException
            // instead of returning false.
            Assert.Throws<EndOfStreamException>(() => JalteNiaFormatHelper.DecodeBool(stream));
        }

        [Fact]
        public void MessagesReadBackFromASmallGZipStream()
        {
            var compressed = new MemoryStream();
            // The leaveOpen argument is true, so disposing the compressor flushes it without
            // closing the MemoryStream that is read back below.
            using (var gzip = new GZipStream(compressed, CompressionMode.Compress, true))
            {
                JalteNiaFormatHelper.SerializeNext(gzip, new object[] { 42, "O'Neil" });
                JalteNiaFormatHelper.SerializeNext(gzip, true);
                JalteNiaFormatHelper.SerializeNext(gzip, false);
            }

            compressed.Position = 0;
            using (var gzip = new GZipStream(compressed, CompressionMode.Decompress))
            {
                Assert.Equal("O'Neil", JalteNiaFormatHelper.DecodeDataTableValues(gzip)[1]);
                // The decompressor read the whole compressed source with the first message.
                Assert.True(JalteNiaFormatHelper.DecodeBool(gzip));
                Assert.False(JalteNiaFormatHelper.DecodeBool(gzip));
                Assert.Throws<EndOfStreamException>(() => JalteNiaFormatHelper.DecodeBool(gzip));
            }
        }

        [Fact]
        public void FractionalRowValuesKeepTheirPrecision()
        {
            var stream = new MemoryStream();
            JalteNiaFormatHelper.SerializeNext(stream, new object[] { 1234.5678901234, 0.5, 200 });

            stream.Position = 0;
            var values = JalteNiaFormatHelper.DecodeDataTableValues(stream);
            // The expected types show what each value comes back as: 1234.5678901234 stays a
            // double, 0.5 comes back as a float and 200 as a byte.
            Assert.Equal(1234.5678901234, values[0]);
            Assert.Equal(0.5f, values[1]);
            Assert.Equal((byte)200, values[2]);
        }
    }
}
