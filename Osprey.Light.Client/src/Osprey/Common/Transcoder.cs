/*
 * Sends data to a local transcoder over TCP loopback on the given port and reads its reply, with a
 * new connection for each call. Each request starts with a protocol byte, an operation byte (1 in
 * Decode, 2 in Encode) and an Int32 length in machine byte order. Decode streams the rest of the
 * input and deserializes a DuoData JSON reply. Encode writes each argument into the caller's
 * buffer as length-prefixed JSON, sends the method name and these arguments, reads the
 * length-prefixed reply back into the same buffer and returns its length. Every failure is
 * rethrown as a TranscoderException.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common
{
    internal class Transcoder
    {
        internal static object Decode(int port, BufferPoolMemoryStream decompressedStream,
            CancellationTokenSource token, TimeSpan timeout, int protocol)
        {
            try
            {
                using var tcpClient = new TcpClient();
                tcpClient.Connect(new IPEndPoint(IPAddress.Loopback, port));
                var stream = tcpClient.GetStream();
                // The length field counts only the bytes from the current position to the end. For
                // example, Length 100 and Position 20 give 80.
                var buffer = new byte[6];
                buffer[0] = (byte) protocol;
                buffer[1] = 1;
                Array.Copy(BitConverter.GetBytes((int) (decompressedStream.Length - decompressedStream.Position)),
                    0, buffer, 2, sizeof(int));
                stream.Write(buffer, 0, 6);
                decompressedStream.CopyTo(stream, timeout, token, -1);
                // The reply on the same socket is read as JSON, with the same converters the
                // transcoder is expected to use for dates and harmonics.
                return JsonSerializer.Deserialize<DuoData>(stream, new JsonSerializerOptions
                {
                    IncludeFields = true,
                    NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                    Converters = { DateTimeJsonConverter.Instance, HarmonicsDataTransferConverter.Instance }
                });
            }
            catch (Exception exc)
            {
                throw new TranscoderException("Transcoder decoding failed", exc);
            }
        }

        internal static int Encode(int port, byte[] buffer, CancellationTokenSource token, TimeSpan timeout, int protocol,
            string methodName, object[] args)
        {
            try
            {
                using var tcpClient = new TcpClient();
                tcpClient.Connect(new IPEndPoint(IPAddress.Loopback, port));
                var bytes = Encoding.UTF8.GetBytes(methodName);
                // The MemoryStream is fixed to the caller's buffer, so arguments that do not fit
                // throw NotSupportedException, which is wrapped below.
                var stream = new MemoryStream(buffer);
                var writer = new BinaryWriter(stream);
                foreach (var arg in args)
                {
                    // Reserves 4 bytes, serializes, then seeks back to fill in the length. For
                    // example, a 12-byte argument at offset 4 gets length 12 written at offset 0,
                    // and the stream ends at 16.
                    stream.Position += sizeof(int);
                    var position = stream.Position;
                    JsonSerializer.Serialize(stream, arg, new JsonSerializerOptions
                    {
                        IncludeFields = true,
                        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
                    });
                    var length = stream.Position - position;
                    stream.Position -= length + sizeof(int);
                    writer.Write((int) length);
                    stream.Position += length;
                }

                var networkStream = tcpClient.GetStream();
                var networkBuffer = new byte[10];
                networkBuffer[0] = (byte) protocol;
                networkBuffer[1] = 2;
                // The total covers the 4-byte name-length field, the name and the arguments. For a
                // 2-byte name and 16 argument bytes it is 22.
                Array.Copy(BitConverter.GetBytes((int) stream.Position + 4 + bytes.Length), 0, networkBuffer, 2,
                    sizeof(int));
                Array.Copy(BitConverter.GetBytes(bytes.Length), 0, networkBuffer, 6, sizeof(int));
                networkStream.Write(networkBuffer, 0, 10);
                networkStream.Write(bytes, 0, bytes.Length);
                networkStream.Write(buffer, 0, (int) stream.Position);

                // The reply length prefix and body are read into the buffer from offset 0,
                // overwriting the arguments. The loop stops at count bytes or when the connection
                // closes.
                networkStream.Read(buffer, 0, sizeof(int));
                var count = BitConverter.ToInt32(buffer, 0);
                var pos = 0;
                int read;
                do
                {
                    read = networkStream.Read(buffer, pos, count - pos);
                    pos += read;
                } while (pos < count && read > 0);

                return count;
            }
            catch (Exception exc)
            {
                throw new TranscoderException("Transcoder encoding failed", exc);
            }
        }
    }
}
