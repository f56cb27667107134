/*
 * Runs the transcoder as a separate console process shared by every test in the class, then drives
 * it over loopback TCP. Tests reach it either through the internal client of the common library,
 * called by reflection, or with hand-built request frames. Decode tests serialize a sample object
 * with one of three serializers and check that fields and column value types come back intact.
 * Encode tests read the encoded method call back with BinaryFormatter. Other tests check that
 * unsupported types, protocols and instructions are refused.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Xunit;

namespace Osprey.Tests.Transcoder
{
    /// <summary>Runs the transcoder as its users start it: `mono Osprey.Pro.Transcoder.exe --console`.</summary>
    public sealed class TranscoderProcess : IDisposable
    {
        public const int Port = 27042;
        private readonly Process _process;
        public readonly StringBuilder Output = new StringBuilder();

        public TranscoderProcess()
        {
            // Uri.LocalPath turns the file URI returned by CodeBase into a plain file-system path.
            var exe = new Uri(typeof(Osprey.Pro.Transcoder.Transcoder).Assembly.CodeBase).LocalPath; // not the shadow copy
            // The Mono.Runtime type exists only under Mono. There the executable is passed,
            // quoted, to the mono launcher; elsewhere it is started directly.
            var onMono = Type.GetType("Mono.Runtime") != null;
            var started = new ManualResetEventSlim();
            _process = new Process
            {
                StartInfo = new ProcessStartInfo(onMono ? "mono" : exe, (onMono ? "\"" + exe + "\" " : "") + "--console")
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true,
                },
            };
            // Output and error handlers run on thread-pool threads, so every append and every read
            // of Output (see the check on Output.ToString) takes a lock on the builder.
            _process.OutputDataReceived += (s, e) =>
            {
                lock (Output) Output.AppendLine(e.Data);
                // Startup counts as finished only when the child prints its quit prompt. A null
                // Data line marks the end of the stream and only appends an empty line.
                if (e.Data != null && e.Data.Contains("Press q to quit")) started.Set();
            };
            _process.ErrorDataReceived += (s, e) =>
            {
                lock (Output) Output.AppendLine(e.Data);
            };
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            // If no prompt appears within the wait, the child is killed before the test fails, and
            // the captured output is added to the failure message.
            if (!started.Wait(TimeSpan.FromSeconds(30)))
            {
                Dispose();
                Assert.Fail("transcoder did not start: " + exe + " " + Output);
            }
        }

        public void Dispose()
        {
            // With stdin not a terminal, Console.ReadKey under Mono never returns Q, so the child is stopped here.
            try
            {
                // The wait after Kill is capped at five seconds. The finally block releases the
                // process handle even if Kill or the wait throws.
                if (!_process.HasExited) _process.Kill();
                _process.WaitForExit(5000);
            }
            finally
            {
                _process.Dispose();
            }
        }
    }

    /// <summary>The Transcoder client of Osprey.Common (internal there), called as the secure-channel proxy calls it.</summary>
    internal static class TranscoderClient
    {
        /// <summary>
        /// Passing true makes GetType throw when the internal type is not found, so a missing
        /// client fails the first test that uses this class.
        /// </summary>
        private static readonly Type Client = typeof(TranscoderException).Assembly.GetType("Osprey.Common.Transcoder", true);

        public static object Decode(int port, BufferPoolMemoryStream stream, CancellationTokenSource token, TimeSpan timeout, int protocol)
            => Invoke("Decode", port, stream, token, timeout, protocol);

        public static int Encode(int port, byte[] buffer, CancellationTokenSource token, TimeSpan timeout, int protocol, string methodName, object[] args)
            => (int)Invoke("Encode", port, buffer, token, timeout, protocol, methodName, args);

        private static object Invoke(string method, params object[] args)
        {
            try
            {
                // Both Decode and Encode are static, non-public methods, so they are looked up
                // with these binding flags and invoked with a null target.
                return Client.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the real exception with its original stack trace, so
                // Assert.Throws<TranscoderException> sees that type rather than the reflection
                // wrapper. The following throw only satisfies the compiler's flow analysis.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }

    /// <summary>
    /// With IClassFixture, xUnit creates one TranscoderProcess before the first test of this class,
    /// passes it to every test instance and disposes it after the last test.
    /// </summary>
    public class TranscoderTests : IClassFixture<TranscoderProcess>
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        private readonly TranscoderProcess _transcoder;

        public TranscoderTests(TranscoderProcess transcoder)
        {
            _transcoder = transcoder;
        }

#pragma warning disable CS0618 // DuoData() is public for serialization
        /// <summary>
        /// The harmonics columns mix short values with float values, including NaN, so the round
        /// trip can show whether each boxed element keeps its CLR type.
        /// </summary>
        private static DuoData MakeDuoData()
        {
            var harmonics = new HarmonicsDataTransfer
            {
                Timestamp = new DateTime(2024, 5, 6, 7, 8, 9), MeterPointID = 12, NumVoltageFields = 3, DecoderID = "dec",
                ColumnFieldLookup = new Dictionary<string, int> { { "HarmonicNumber", 0 }, { "VRms0", 1 } },
                InterHarmColumnFieldLookup = new Dictionary<string, int>(),
            };
            harmonics.HarmColumnData.Add(new List<object> { (short)1, (short)2 });
            harmonics.HarmColumnData.Add(new List<object> { 230.5f, float.NaN });
            var blocks = new BlocksTable(1);
            blocks.BlockID[0] = 44;
            blocks.Timestamp[0] = new DateTime(2024, 5, 6);
            blocks.Harmonics[0] = harmonics;
            return new DuoData { BlockData = blocks, RemainingTrends = 5, DataDatabaseId = Guid.NewGuid(), DataGenerationId = "gen-1" };
        }
#pragma warning restore CS0618

        private static byte[] Serialize(DuoData duoData, int protocol)
        {
            var ms = new MemoryStream();
            // Protocol 1 uses BinaryFormatter and protocol 2 uses Newtonsoft.Json with
            // DuoDataConverter. Any other value falls through to System.Text.Json, which is how
            // protocols 3 and 4 are both produced.
            switch (protocol)
            {
                case 1:
                    new BinaryFormatter().Serialize(ms, duoData);
                    break;
                case 2:
                    var sw = new StreamWriter(ms);
                    Newtonsoft.Json.JsonSerializer.CreateDefault(new Newtonsoft.Json.JsonSerializerSettings { Converters = { DuoDataConverter.Instance } }).Serialize(sw, duoData);
                    // StreamWriter buffers its output, so without Flush the memory stream could be
                    // empty or cut short when ToArray runs.
                    sw.Flush();
                    break;
                default:
                    System.Text.Json.JsonSerializer.Serialize(ms, duoData, new JsonSerializerOptions
                    {
                        IncludeFields = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                        Converters = { DateTimeJsonConverter.Instance, HarmonicsDataTransferConverter.Instance },
                    });
                    break;
            }
            return ms.ToArray();
        }

        private static object Decode(byte[] payload, int protocol)
        {
            var stream = new BufferPoolMemoryStream();
            stream.Write(payload, 0, payload.Length);
            // The stream is rewound after writing, so the client reads the payload from its first
            // byte.
            stream.Position = 0;
            return TranscoderClient.Decode(TranscoderProcess.Port, stream, new CancellationTokenSource(), Timeout, protocol);
        }

        [Theory]
        [InlineData(1)] // BinaryFormatter
        [InlineData(2)] // Newtonsoft JSON with DuoDataConverter
        [InlineData(3)] // System.Text.Json
        public void DecodesDuoDataOfEachProtocolToSystemTextJson(int protocol)
        {
            var sent = MakeDuoData();

            var got = Assert.IsType<DuoData>(Decode(Serialize(sent, protocol), protocol));

            Assert.Equal(5, got.RemainingTrends);
            Assert.Equal(sent.DataDatabaseId, got.DataDatabaseId);
            Assert.Equal("gen-1", got.DataGenerationId);
            Assert.Equal(44, got.BlockData.BlockID[0]);
            Assert.Equal(new DateTime(2024, 5, 6), got.BlockData.Timestamp[0]);
            var harmonics = got.BlockData.Harmonics[0];
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), harmonics.Timestamp);
            Assert.Equal(1, harmonics.ColumnFieldLookup["VRms0"]);
            // column types survive the JSON leg
            Assert.Equal(new List<object> { (short)1, (short)2 }, harmonics.HarmColumnData[0]);
            // The cast to float fails unless the boxed value is still a float. NaN is checked with
            // IsNaN because NaN never compares equal to itself.
            Assert.Equal(230.5f, harmonics.HarmColumnData[1][0]);
            Assert.True(float.IsNaN((float)harmonics.HarmColumnData[1][1]));
        }

        [Fact]
        public void DuoDataOfTheFirstProtocolWithATypeOutsideTheContractsIsRefused()
        {
            var payload = new MemoryStream();
            new BinaryFormatter().Serialize(payload, new System.Collections.Hashtable());

            Assert.Throws<TranscoderException>(() => Decode(payload.ToArray(), 1));
            // The transcoder's log line may arrive after the client exception, so the shared
            // output is polled, under its lock, for up to ten seconds.
            Assert.True(SpinWait.SpinUntil(() => { lock (_transcoder.Output) return _transcoder.Output.ToString().Contains("Type not allowed: System.Collections.Hashtable"); }, TimeSpan.FromSeconds(10)));
        }

        private static object[] EncodeAndReadBack(string methodName, params object[] args)
        {
            var buffer = new byte[64 * 1024];
            // Encode uses protocol 1, writes into the 64 KiB buffer and returns the number of
            // bytes written. That byte count bounds the BinaryFormatter read that follows.
            var length = TranscoderClient.Encode(TranscoderProcess.Port, buffer, new CancellationTokenSource(), Timeout, 1, methodName, args);
            // The encoded call is read back as a two-element array: the method name, then an array
            // of the converted arguments.
            var call = (object[])new BinaryFormatter().Deserialize(new MemoryStream(buffer, 0, length));
            Assert.Equal(methodName, call[0]);
            return (object[])call[1];
        }

        [Fact]
        public void EncodesMethodCallWithParameterTypesOfTheGatewayContract()
        {
            var args = EncodeAndReadBack("GetHighwaterMarksForDate", new DateTime(2023, 1, 2, 3, 4, 5));

            Assert.Equal(new DateTime(2023, 1, 2, 3, 4, 5), Assert.IsType<DateTime>(Assert.Single(args)));
        }

        [Fact]
        public void EncodesBaseInterfaceEnvironmentVariableCallWithStringValue()
        {
            // SetEnvironmentVariable(string, object) is declared on a base interface; its value is read as a string
            var args = EncodeAndReadBack("SetEnvironmentVariable", "Name", "value");

            Assert.Equal(new object[] { "Name", "value" }, args);
        }

        [Fact]
        public void StringParameterGivenANonStringTokenKeepsTheTokenTypeName()
        {
            var args = EncodeAndReadBack("SwitchServerGateway", 42);

            // The integer 42 does not match the method's string parameter, so the encoder keeps
            // the JSON token type name, "Number", in its place.
            Assert.Equal("Number", Assert.Single(args));
        }

        [Fact]
        public void DecodeWithUnknownProtocolIsDroppedAndClientThrows()
        {
            // The payload is valid System.Text.Json output, but it is labelled protocol 4. The
            // transcoder drops it, and the client raises an error that mentions the decode
            // failure.
            var ex = Assert.Throws<TranscoderException>(() => Decode(Serialize(MakeDuoData(), 3), 4));
            Assert.Contains("decoding failed", ex.Message);
        }

        [Theory]
        [InlineData(1, 3)] // unknown instruction
        [InlineData(2, 2)] // method calls are encoded for protocol 1 only
        public void RequestsTheTranscoderCannotHandleAreClosedWithoutReply(byte protocol, byte instruction)
        {
            using (var client = new TcpClient())
            {
                client.Connect(new IPEndPoint(IPAddress.Loopback, TranscoderProcess.Port));
                var stream = client.GetStream();
                stream.ReadTimeout = 30000;
                var name = Encoding.UTF8.GetBytes("SwitchServerGateway");
                var request = new List<byte> { protocol, instruction };
                // Integers are written by BitConverter in the machine's byte order. The frame
                // length counts the name-length field, the name, the value-length field and the
                // three-byte value: 4 + 19 + 4 + 3 = 30 for this name.
                request.AddRange(BitConverter.GetBytes(4 + name.Length + 4 + 3));
                request.AddRange(BitConverter.GetBytes(name.Length));
                request.AddRange(name);
                request.AddRange(BitConverter.GetBytes(3));
                request.AddRange(Encoding.UTF8.GetBytes("\"x\""));
                stream.Write(request.ToArray(), 0, request.Count);

                // A Read that returns 0 means the transcoder closed the connection without sending
                // any bytes. If it kept the connection open instead, the read timeout would fail
                // the test rather than let it hang.
                Assert.Equal(0, stream.Read(new byte[16], 0, 16));
            }
        }
    }
}
