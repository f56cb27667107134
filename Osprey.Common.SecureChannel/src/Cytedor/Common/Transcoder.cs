/*
 * Sends work to a local transcoding process over loopback TCP and opens one connection per call.
 * Decode streams a data message after a 6-byte header and reads back a JSON DuoData object. Encode
 * packs a method name and JSON-serialized arguments after a 10-byte header, then reads a
 * length-prefixed reply into the caller's buffer. Any failure in either, connection errors
 * included, is rethrown as a TranscoderException wrapping the cause.
 */
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;

namespace Osprey.Common
{
    internal class Transcoder
    {
        internal static object Decode(int port, BufferPoolMemoryStream decompressedStream, CancellationTokenSource token, TimeSpan timeout, int protocol)
        {
            try
            {
                using TcpClient tc = new TcpClient();
                tc.Connect(new IPEndPoint(IPAddress.Loopback, port));

                using NetworkStream ns = tc.GetStream();

                // The header holds the protocol byte, the message type byte, then the remaining
                // stream length as an int in machine byte order; only the low byte of protocol is
                // sent.
                byte[] header = new byte[2 + 4];      // 2 for protocol, 4 for text length
                header[0] = (byte)protocol;
                header[1] = (byte)MsgType.DataWithMultipleLip;
                Array.Copy(BitConverter.GetBytes((int)(decompressedStream.Length - decompressedStream.Position)), 0, header, 2, 4);

                ns.Write(header, 0, header.Length);
                // Sends from the stream's current position, so bytes before it are neither counted
                // nor sent.
                decompressedStream.CopyTo(ns, timeout, token);

                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                    IncludeFields = true,
                    Converters =
                    {
                        DateTimeJsonConverter.Instance,
                        HarmonicsDataTransferConverter.Instance
                    }
                };

                return JsonSerializer.Deserialize<DuoData>(ns, options);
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
                using TcpClient tc = new TcpClient();
                tc.Connect(new IPEndPoint(IPAddress.Loopback, port));

                byte[] mnb = System.Text.Encoding.UTF8.GetBytes(methodName);

                // The caller's buffer stages the request and later receives the reply; as a
                // fixed-size stream it throws when the arguments overflow it.
                MemoryStream inputMemoryStream = new MemoryStream(buffer);
                BinaryWriter bw = new BinaryWriter(inputMemoryStream);    
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    IncludeFields = true,
                    NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
                };
                
                // Each argument becomes a 4-byte length followed by its JSON; e.g. an argument
                // serializing to 42 takes 4 + 2 = 6 bytes.
                foreach (var arg in args)
                {
                    // Reserves the length slot, serializes, then seeks back to fill in the length
                    // and returns to the end.
                    inputMemoryStream.Position += 4;
                    long jsonLength = inputMemoryStream.Position;

                    JsonSerializer.Serialize(inputMemoryStream, arg, options);

                    jsonLength = inputMemoryStream.Position - jsonLength;

                    // write argument json length
                    inputMemoryStream.Position -= jsonLength + 4;
                    bw.Write((int)jsonLength);
                    inputMemoryStream.Position += jsonLength;
                }

                using NetworkStream ns = tc.GetStream();

                byte[] header = new byte[2 + 4 + 4]; // 2 for protocol, 4 for text length, 4 for method name length
                header[0] = (byte)protocol;
                header[1] = (byte)MsgType.QueryWithMultipleLip;
                // The announced length covers the name-length field, the name and the arguments;
                // e.g. 30 argument bytes and a 6-byte name give 40.
                Array.Copy(BitConverter.GetBytes((int)(inputMemoryStream.Position + 4 + mnb.Length)), 0, header, 2, 4);
                Array.Copy(BitConverter.GetBytes(mnb.Length), 0, header, 6, 4);

                ns.Write(header, 0, header.Length);
                ns.Write(mnb, 0, mnb.Length);
                ns.Write(buffer, 0, (int)inputMemoryStream.Position);
                
                // The reply starts with its 4-byte length; the body is then read over the buffer
                // from offset 0.
                ns.Read(buffer, 0, 4);

                int expectedLength = BitConverter.ToInt32(buffer, 0);
                int totalRead = 0, read;
                // Reads until the announced length has arrived or the peer closes; the method
                // returns the announced length.
                do
                {
                    read = ns.Read(buffer, totalRead, expectedLength - totalRead);
                    totalRead += read;
                } while (totalRead < expectedLength && read > 0);

                return expectedLength;                
            }
            catch (Exception ex)
            {
                throw new TranscoderException("Transcoder encoding failed", ex);
            }
        }
    }
}
