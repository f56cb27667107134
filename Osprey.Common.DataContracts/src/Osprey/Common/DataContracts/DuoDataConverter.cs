/*
 * Converts DuoData to and from JSON by serializing it with BinaryFormatter and storing the bytes
 * as deflate-compressed, base64-encoded chunks. WriteJson serializes into Base64StreamWriter. That
 * stream buffers up to 996000 bytes per chunk and emits a "binsizeN" property with the raw chunk
 * length, then a "binN" property with the compressed base64 text, where N counts up from zero.
 * ReadJson walks those property pairs in order and decompresses each one into a pooled stream.
 * Once the object ends, it deserializes the joined bytes in a single call.
 */
namespace Osprey.Common.DataContracts;

using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using Framework;
using Newtonsoft.Json;

public class DuoDataConverter : JsonConverter<DuoData?>
{
    /// <summary>
    /// The converter keeps no per-call state, so one shared instance can serve every caller.
    /// </summary>
    public static DuoDataConverter Instance = new();

    public override DuoData? ReadJson(JsonReader reader, Type objectType, DuoData? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        if (reader.TokenType != JsonToken.StartObject)
        {
            throw new Exception($"Unexpected token type {reader.TokenType} - expected StartObject");
        }

        using var ms = new BufferPoolMemoryStream();
        // Each pass consumes one binsize/bin pair, and the Read at the top of the loop steps past
        // the previous bin value. The loop therefore stops on the closing token, which is checked
        // only after deserialization. Names are matched by prefix alone, so chunk numbers are not
        // verified and chunks are joined in arrival order.
        while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
        {
            if (!((string)reader.Value!).StartsWith("binsize"))
            {
                throw new Exception($"Unexpected property {reader.Value}, expected binsize");
            }

            if (!reader.Read())
            {
                throw new Exception("Unexpected end of stream");
            }

            // Json.NET boxes integer tokens as long, hence the double cast. This value is the
            // uncompressed chunk length, and it sizes the decompression.
            var binSize = (int)(long)reader.Value!;
            if (!reader.Read())
            {
                throw new Exception("Unexpected end of stream");
            }

            if (reader.TokenType != JsonToken.PropertyName || !((string)reader.Value!).StartsWith("bin"))
            {
                throw new Exception($"Unexpected token ({reader.TokenType} / {reader.Value}), expected bin property");
            }

            if (!reader.Read())
            {
                throw new Exception("Unexpected end of stream");
            }

            var bytes = Convert.FromBase64String((string)reader.Value!);

            using (var buffer = BufferPool.GetMBBuffer(binSize))
            {
                Compression.DecompressBytes(bytes, 0, buffer.Buffer, 0, binSize);
                ms.Write(buffer.Buffer, 0, binSize);
            }
        }

        // Rewind so that deserialization starts at the first chunk's bytes.
        ms.Position = 0;

        var bf = new BinaryFormatter { Binder = new AllowedTypesBinder() };
        var val = (DuoData)bf.Deserialize(ms);

        if (reader.TokenType != JsonToken.EndObject)
        {
            throw new Exception($"Unexpected token type {reader.TokenType} - expected EndObject");
        }

        return val;
    }

    public override void WriteJson(JsonWriter writer, DuoData? value, JsonSerializer serializer)
    {
        writer.WriteStartObject();


        var bf = new BinaryFormatter();
        // Flush must run before the using block ends. Close only returns the pooled buffer, so
        // without Flush the final partial chunk would never be written.
        using (var stream = new Base64StreamWriter(writer))
        {
            bf.Serialize(stream, value);
            stream.Flush();
        }

        writer.WriteEndObject();
    }

    private class Base64StreamWriter : Stream
    {
        /// <summary>
        /// _pos counts the bytes buffered since the last flush, and _chunk is the numeric suffix
        /// for the next property pair.
        /// </summary>
        private JsonWriter _writer;
        private int _pos;
        private int _chunk;

        private BufferPoolItem? _bufferItem;

        public Base64StreamWriter(JsonWriter writer)
        {
            _writer = writer;
            _bufferItem = BufferPool.GetMBBuffer(1);
        }

        public override void Close()
        {
            if (_bufferItem is not null)
            {
                _bufferItem.Dispose();
                _bufferItem = null;
            }

            base.Close();
        }

        public override bool CanRead => false;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => throw new NotImplementedException();

        public override long Position { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        [ContractVerification(false)]
        private static int CompressBytes(byte[] inputBuffer, long inputOffset, int inputLength, byte[] outputBuffer, long outputOffset)
        {
            // The MemoryStream wraps the caller's array and cannot grow, so compressed output
            // larger than that array fails instead of reallocating.
            var ms = new MemoryStream(outputBuffer);
            ms.Position = outputOffset;
            // leaveOpen keeps ms usable after the DeflateStream is disposed. Disposal is what
            // writes the final deflate block, so the position read afterwards is the full
            // compressed length.
            using (var ds = new DeflateStream(ms, CompressionLevel.Fastest, true))
            {
                ds.Write(inputBuffer, (int)inputOffset, inputLength);
            }

            return (int)(ms.Position - outputOffset);
        }

        public override void Flush()
        {
            if (_pos > 0)
            {
                _writer.WritePropertyName("binsize" + _chunk);
                _writer.WriteValue(_pos);

                _writer.WritePropertyName("bin" + _chunk);
                // Deflate can slightly enlarge incompressible data, so the output buffer asks for
                // 5% more than the input.
                using (var buffer = BufferPool.GetMBBuffer(_pos * 1.05))
                {
                    var len = CompressBytes(_bufferItem!.Buffer, 0, _pos, buffer.Buffer, 0);
                    _writer.WriteValue(Convert.ToBase64String(buffer.Buffer, 0, len));
                }

                // Resetting _pos means a later flush with nothing buffered writes no empty pair.
                _pos = 0;
                _chunk++;
            }

            _writer.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotImplementedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotImplementedException();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                // Example: writing 2,500,000 bytes from empty fills 996000 bytes twice, flushing
                // them as chunks 0 and 1. The remaining 508000 bytes stay buffered for the
                // caller's final Flush, which writes them as chunk 2. A count larger than the
                // space left is split across passes.
                if (_pos + count > 996000) // approx 1mb limit
                {
                    Flush();
                }

                var n = Math.Min(count, 996000 - _pos);
                Array.Copy(buffer, offset, _bufferItem!.Buffer, _pos, n);
                _pos += n;
                offset += n;
                count -= n;
            }
        }
    }
}
