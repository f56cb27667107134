/*
 * Wraps DeflateStream to compress and decompress between byte arrays at given offsets; no header
 * or size is written, so callers keep the decompressed size.
 */
using System.IO;
using System.IO.Compression;

namespace Osprey.Common.DataContracts
{
    public static class Compression
    {
        /// <summary>
        /// The MemoryStream wraps outputBuffer at a fixed size, so output that does not fit throws.
        /// Disposing the DeflateStream flushes its last block, and leaveOpen keeps outputStream
        /// usable for reading Position afterwards. Returns the bytes written after outputOffset.
        /// </summary>
        public static int CompressBytes(byte[] inputBuffer, long inputOffset, int inputLength, byte[] outputBuffer, long outputOffset)
        {

            using (MemoryStream outputStream = new MemoryStream(outputBuffer) { Position = outputOffset })
            {
                using (DeflateStream zipStream = new DeflateStream(outputStream, CompressionLevel.Fastest, true))
                    zipStream.Write(inputBuffer, (int)inputOffset, inputLength);
                return (int)(outputStream.Position - outputOffset);
            }
        }
        
        public static void DecompressBytes(byte[] inputBuffer, long inputOffset, byte[] outputBuffer, long outputOffset, int decompressedSize)
        {
            DecompressStream(new MemoryStream(inputBuffer) { Position = inputOffset }, outputBuffer, outputOffset, decompressedSize);
        }

        public static void DecompressStream(Stream inputStream, byte[] outputBuffer, long outputOffset, int decompressedSize)
        {
            using (DeflateStream zipStream = new DeflateStream(inputStream, CompressionMode.Decompress))
            {
                int total = 0, read;
                // Loops because Read may return fewer bytes than asked. It stops at
                // decompressedSize or at end of stream, and a short stream is not reported.
                while (total < decompressedSize && (read = zipStream.Read(outputBuffer, (int)outputOffset + total, decompressedSize - total)) > 0)
                    total += read;
            }
        }
    }
}
