/*
 * Hosts a loopback TCP service, either as a Windows service or in a console, that handles one
 * request per connection by converting DuoData or decoding a method call. Each client sends a
 * six-byte header (protocol byte, instruction byte, Int32 payload length) and then the payload.
 * AcceptCallback checks the header, picks a transcoder by protocol and lets it write the reply to
 * the same stream. Shutdown goes through one static cancellation token that the worker loop, the
 * console loop and the callback all poll.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceProcess;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
// ReSharper disable BuiltInTypeReferenceStyle

namespace Osprey.Pro.Transcoder
{
    public class Transcoder : ServiceBase
    {
        /// <summary>
        /// Bound to the loopback address, so only processes on the same machine can connect.
        /// </summary>
        private static TcpListener _tcpListener = new TcpListener(IPAddress.Loopback, 27042);
        private static CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private static CancellationToken _token = _tokenSource.Token;
        /// <summary>
        /// Indexed by the header's protocol byte minus one, so byte 1 selects Protocol1Transcoder
        /// and byte 3 selects Protocol3Transcoder.
        /// </summary>
        private static IDuoDataTranscoder[] _transcoders = { new Protocol1Transcoder(), new Protocol2Transcoder(), new Protocol3Transcoder() };
        private Thread _worker;
        /// <summary>
        /// Set only by RunConsole; every status and error message is printed only when it is true.
        /// </summary>
        private static bool _isConsole;

        public static void Main(string[] args)
        {
            Constants.BigResultBufferSize = 0;

            // Any argument other than --console prints usage and exits without starting either
            // host.
            if (args != null && args.Length != 0)
            {
                if (args[0] == "--console")
                {
                    RunConsole();
                }
                else
                {
                    Console.WriteLine("Start with no arguments to host as windows service, or with --console to run in the console.");
                }

                return;
            }
            Run(new Transcoder());
        }

        protected override void OnStart(string[] args)
        {
            base.OnStart(args);
            if (_worker == null)
            {
                // The listener runs on its own thread so OnStart returns promptly; the thread
                // polls the token every 100 ms and stops the listener once OnStop cancels it.
                _worker = new Thread((x) =>
                {
                    _tcpListener.Start();
                    _tcpListener.BeginAcceptTcpClient(AcceptCallback, null);

                    while (!_token.IsCancellationRequested)
                    {
                        Thread.Sleep(100);
                    }

                    _tcpListener.Stop();
                });
                _worker.Start();
            }
        }

        protected override void OnStop()
        {
            _tokenSource.Cancel();
        }

        private static void RunConsole()
        {
            _isConsole = true;
            _tcpListener.Start();
            _tcpListener.BeginAcceptTcpClient(AcceptCallback, null);

            Console.WriteLine("Press q to quit");
            while (!_token.IsCancellationRequested)
            {
                // ReadKey blocks until a key is pressed, so this loop ends on q rather than on the
                // token.
                if (Console.ReadKey().Key == ConsoleKey.Q)
                {
                    break;
                }
                Thread.Sleep(100);
            }
                    
            _tcpListener.Stop();
        }

        private static void AcceptCallback(IAsyncResult ar)
        {
            // After cancellation no further accept is issued, which ends the accept chain.
            if (_token.IsCancellationRequested)
            {
                return;
            }

            TcpClient client = _tcpListener.EndAcceptTcpClient(ar);
            try
            {
                // The next accept is armed before this request is handled, so other clients can
                // connect while this one is processed.
                _tcpListener.BeginAcceptTcpClient(AcceptCallback, null);
                var stream = client.GetStream();
                var buffer = new byte[Constants.LegacyDuoDataSize + 1024 * 1024];
                var bytesRead = 0;
                int read;
                // Reads until the six header bytes are in, the peer closes, or cancellation is
                // requested.
                do
                {
                    read = stream.Read(buffer, bytesRead, 6 - bytesRead);
                    bytesRead += read;
                } while (read != 0 && bytesRead < 6 && !_token.IsCancellationRequested);

                if (bytesRead >= 6)
                {
                    var protocolVersion = buffer[0] - 1;
                    var encodeDuoData = buffer[1] == 1;
                    var encodeMethodCall = buffer[1] == 2;
                    // The length is read in the machine's byte order and may not exceed the
                    // buffer, which is LegacyDuoDataSize plus 1 MiB.
                    var expectedLength = BitConverter.ToInt32(buffer, 2);
                    if ((!encodeMethodCall && !encodeDuoData) || protocolVersion < 0 || protocolVersion > 2 ||
                        expectedLength < 0 || expectedLength > buffer.Length)
                    {
                        if (_isConsole)
                        {
                            Console.WriteLine(
                                $"Cannot handle protocol {protocolVersion} and instruction {buffer[1]} and length {expectedLength} - dropping packet");
                        }

                        return;
                    }

                    // The payload is read from offset zero, overwriting the header, whose fields
                    // were already copied into locals.
                    bytesRead = 0;
                    while (!_token.IsCancellationRequested && bytesRead < expectedLength)
                    {
                        read = stream.Read(buffer, bytesRead, expectedLength - bytesRead);
                        if (read == 0)
                        {
                            break;
                        }
                        bytesRead += read;
                    }

                    // A short read, caused by the peer closing or by cancellation, drops the
                    // request without a reply.
                    if (expectedLength == bytesRead)
                    {
                        var transcoder = _transcoders[protocolVersion];
                        string methodName = null;
                        object[] args = null;
                        if (encodeMethodCall)
                        {
                            (methodName, args) = TranscoderProtocol.GetMethodCall(buffer, bytesRead);
                            transcoder.EncodeMethodCall(methodName, stream, buffer, args);
                        }
                        else if (encodeDuoData)
                        {
                            transcoder.DecodeDuoData(buffer, bytesRead, stream);
                        }

                        if (_isConsole)
                        {
                            Console.WriteLine(
                                $"Handled packet for protocol {protocolVersion} and type {(encodeMethodCall ? $"EncodeMethodCall for {methodName}" : "DecodeDuoData")} of size {bytesRead}");
                        }
                    }
                    else if (_isConsole)
                    {
                        Console.WriteLine(
                            $"Dropped packet from protocol {protocolVersion} and instruction {buffer[1]} and length {expectedLength} because only {bytesRead} was read");
                    }
                }
            }
            catch (Exception e)
            {
                if (_isConsole)
                {
                    Console.WriteLine(e.ToString());
                }
            }
            finally
            {
                // The connection is closed after a single request, whether it succeeded, was
                // dropped or threw.
                client.Dispose();
            }
        }
    }
}
