using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Xml.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// zlib (RFC 1950) helpers, not raw deflate or gzip. The data must carry the zlib header.
    /// </summary>
    public static class ZlibStream
    {
		/// <summary>
		/// Uncompresses the buffer item into a byte array
		/// </summary>
		/// <param name="item">item from the buffer pool containing the compressed object</param>
		/// <returns></returns>
		public static byte[] UncompressBuffer(BufferPoolItem item)
        {
			return UncompressBuffer(item.Buffer, item.BufferLength);
        }

		/// <summary>
		/// Extension function: Uncompresses the byte array into a byte array
		/// </summary>
		/// <param name="compressed"></param>
		/// <param name="bufferLength"></param>
		/// <returns></returns>
		public static byte[] UncompressBuffer(byte[] compressed, int? bufferLength = null)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				// bufferLength limits decoding to the used prefix of a pooled buffer, which can be
				// larger than its content.
				using (MemoryStream data = new MemoryStream(compressed, 0, bufferLength == null ? compressed.Length : bufferLength.Value))
				using (var zip = new Ionic.Zlib.ZlibStream(data, Ionic.Zlib.CompressionMode.Decompress))
					zip.CopyTo(stream);
				return stream.ToArray();
			}

		}
		/// <summary>
		/// Decompresses zlib compressed bytes to the provided output buffer
		/// </summary>
		/// <param name="compressed"></param>
		/// <param name="outputBuffer"></param>
		/// <returns></returns>
		public static long UncompressToBuffer(byte[] compressed, byte[] outputBuffer)
        {
			using (var input = new MemoryStream(compressed))
			using (var output = new MemoryStream(outputBuffer))
			using (var zip = new Ionic.Zlib.ZlibStream(input, Ionic.Zlib.CompressionMode.Decompress, true))
			{
				zip.CopyTo(output);
				zip.Flush();
				return output.Position;
			}
		}

		/// <summary>
		/// Returns a byte array of the compressed input provided
		/// </summary>
		/// <param name="uncompressed">the source byte array</param>
		/// <param name="compressionLevel"></param>
		/// <returns></returns>
		public static byte[] CompressBuffer(byte[] uncompressed, CompressionLevel compressionLevel = CompressionLevel.Optimal)
		{
			using (var memoryStream = new MemoryStream())
			{
				// leaveOpen keeps memoryStream usable, and disposing zlibStream first writes the
				// final block and checksum before ToArray.
				using (var zlibStream = new Ionic.Zlib.ZlibStream(memoryStream, Ionic.Zlib.CompressionMode.Compress, compressionLevel == CompressionLevel.NoCompression ? Ionic.Zlib.CompressionLevel.None : compressionLevel == CompressionLevel.Fastest ? Ionic.Zlib.CompressionLevel.BestSpeed : Ionic.Zlib.CompressionLevel.Default, true))
				{
					zlibStream.Write(uncompressed, 0, uncompressed.Length);
					zlibStream.Flush();
				}
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Returns a stream that decompresses the input provided
		/// </summary>
		/// <param name="input">Input stream with compressed content</param>
		/// <param name="leaveOpen">Optional: Whether to leave the stream open after reading</param>
		/// <returns></returns>
		public static Stream CreateDecompressor(MemoryStream input, bool leaveOpen = false)
		{
			// The caller owns the returned stream. Disposing it also closes input unless leaveOpen
			// is true.
			return new Ionic.Zlib.ZlibStream(input, Ionic.Zlib.CompressionMode.Decompress, leaveOpen);
		}
    }
}
