/*
 * Exchanges data with a process listening on a loopback port, one TCP connection per call. Each
 * request opens with a header whose first byte is the protocol and whose second is 1 for Decode
 * and 2 for Encode, followed by a 4-byte length. Decode streams raw bytes out and reads JSON back
 * as DuoData; Encode sends a method name plus JSON-encoded arguments and reads a length-prefixed
 * reply into the caller's buffer. Any failure is rethrown as TranscoderException wrapping the
 * cause.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text.Json;
using System.Text;
using System.Text.Json.Serialization;
using System.IO;

using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common
{
    internal class Transcoder
    {
        internal static object Decode(int port, BufferPoolMemoryStream decompressedStream, CancellationTokenSource token, TimeSpan timeout, int protocol)
        {
            try
            {
                using var tcpClient = new TcpClient();
                tcpClient.Connect(new IPEndPoint(IPAddress.Loopback, port));

                var socketStream = tcpClient.GetStream();

                var header = new byte[6];
#pragma warning disable CA1306 // Set locale for data types or specify IFormatProvider
                header[0] = (byte)protocol;
                header[1] = (byte)1;
                // The length counts only the bytes from the current position onward, which are the
                // bytes copied next.
                Array.Copy(BitConverter.GetBytes((int)(decompressedStream.Length - decompressedStream.Position)), 0, header, 2, 4);
#pragma warning restore CA1306 // Set locale for data types or specify IFormatProvider

                socketStream.Write(header, 0, 6);

                decompressedStream.CopyTo(socketStream, timeout, token, -1);

                var options = new JsonSerializerOptions
                {
                    IncludeFields = true,
                    NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                    Converters =
                    {
                        DateTimeJsonConverter.Instance,
                        HarmonicsDataTransferConverter.Instance
                    }
                };
                // Deserializing from a stream reads the socket to its end before returning.
                return JsonSerializer.Deserialize<DuoData>(socketStream, options);
            }
            catch (Exception ex)
            {
                throw new TranscoderException("Transcoder decoding failed", ex);
            }
        }

        internal static int Encode(int port, byte[] buffer, CancellationTokenSource token, TimeSpan timeout, int protocol, string methodName, object[] args)
        {
            try
            {
                using var tcpClient = new TcpClient();
                tcpClient.Connect(new IPEndPoint(IPAddress.Loopback, port));
                var methodNameBytes = Encoding.UTF8.GetBytes(methodName);

                // A MemoryStream over an existing array cannot grow, so arguments that do not fit
                // throw and surface as TranscoderException.
                var stream = new MemoryStream(buffer);
                var bw = new BinaryWriter(stream);
                foreach (var arg in args)
                {
#pragma warning disable CA1306 // Set locale for data types or specify IFormatProvider
                    // Reserves 4 bytes for the length, writes the JSON, then steps back to fill
                    // the length in and forward past the JSON; an argument "42" puts length 2 at
                    // 0..3 and JSON at 4..5, ending at 6.
                    stream.Position += 4;
                    var oldpos = stream.Position;
                    JsonSerializer.Serialize(stream, arg, new JsonSerializerOptions
                    {
                        IncludeFields = true,
                        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                    });
                    var jsonlen = stream.Position - oldpos;

                    stream.Position = stream.Position - jsonlen - 4;
                    bw.Write((int)jsonlen);

                    stream.Position += jsonlen;
#pragma warning restore CA1306 // Set locale for data types or specify IFormatProvider
                }

                var socketStream = tcpClient.GetStream();

                var header = new byte[10];
#pragma warning disable CA1306 // Set locale for data types or specify IFormatProvider
                header[0] = (byte)protocol;
                header[1] = (byte)2;
                // Total counts the name-length field, the name and the arguments: name "Run" and
                // one 6-byte argument give 6 + 4 + 3 = 13.
                Array.Copy(BitConverter.GetBytes(((int)stream.Position + 4 + methodNameBytes.Length)), 0, header, 2, 4);
                Array.Copy(BitConverter.GetBytes(methodNameBytes.Length), 0, header, 6, 4);
#pragma warning restore CA1306 // Set locale for data types or specify IFormatProvider

                socketStream.Write(header, 0, 10);

                socketStream.Write(methodNameBytes, 0, methodNameBytes.Length);
                socketStream.Write(buffer, 0, (int)stream.Position);

                // The reply overwrites buffer from offset 0, starting with a 4-byte length.
                socketStream.Read(buffer, 0, 4);
                int length = BitConverter.ToInt32(buffer, 0);

                // Reads repeat until the announced length arrives or a read returns 0 on a closed
                // connection.
                int read, pos = 0;
                do
                {
                    read = socketStream.Read(buffer, pos, length - pos);
                    pos += read;
                } while (pos < length && read > 0);

                // Returns the announced length, not the count actually read.
                return length;
            }
            catch (Exception ex)
            {
                throw new TranscoderException("Transcoder encoding failed", ex);
            }
        }
    }
}
