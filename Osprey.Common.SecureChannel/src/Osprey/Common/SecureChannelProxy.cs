/*
 * Client side of a secure channel: PerformRemoteProcedureCall encodes a method name and arguments,
 * frames and optionally LZ4-compresses and encrypts them, and sends them over the channel. The
 * reply is decrypted when requested, checked for an error frame, which is rebuilt into an
 * exception chain and thrown, or else decompressed and deserialized into an object array with the
 * BinaryFormatter. Timing fields from the reply header are combined with local timings to log
 * overhead and to raise the two transfer events. The security provider may be given at
 * construction or set once later, and its presence decides whether calls are encrypted.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Framework.Wcf;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common
{
    /// <summary>
    /// The secure channel proxy.
    /// </summary>
    public class SecureChannelProxy
    {
        private static IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();

        /// <summary>
        /// Raised only for replies whose uncompressed length is above 15360, with the speed in KB
        /// per second.
        /// </summary>
        public event Action<double> TransferSpeedAvailable;

        public event Action<TransferStat> TransferStatAvailable;
        /// <summary>
        /// When false, a reply to an encrypted call is parsed as received, without decryption.
        /// </summary>
        public bool DecryptResult { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecureChannelProxy"/> class.
        /// </summary>
        /// <param name="channel">
        /// The channel.
        /// </param>
        /// <param name="securityProvider">
        /// The security provider.
        /// </param>
        internal SecureChannelProxy(ISecureChannelServiceContract channel, SecurityProvider securityProvider)
            : base()
        {
            _channel = channel;
            // The binder is used for every reply deserialized by PerformRemoteProcedureCall.
            _serializer = new BinaryFormatter()
            {
                Binder = new MonoDictionaryBinder()
            };
            
            _securityProvider = securityProvider;
            // One LZ4 compressor and decompressor serve all calls on this instance.
            _compressor = LZ4Sharp.LZ4CompressorFactory.CreateNew();
            _decompressor = LZ4Sharp.LZ4DecompressorFactory.CreateNew();
        }

        /// <summary>
        /// The secure channel service contract.
        /// </summary>
        private ISecureChannelServiceContract _channel;

        /// <summary>
        /// The security provider.
        /// </summary>
        private SecurityProvider _securityProvider;

        private BinaryFormatter _serializer;
        private LZ4Sharp.ILZ4Compressor _compressor;
        private LZ4Sharp.ILZ4Decompressor _decompressor;

        /// <summary>
        /// Used as the security provider key is initially a noop if the setup is not yet secure.
        /// </summary>
        /// <param name="securityProvider">
        /// The security provider.
        /// </param>
        public void SetSecurityProvider(SecurityProvider securityProvider)
        {
            // Works once only: a second call, or a call after a provider was passed to the
            // constructor, throws.
            if (_securityProvider == null)
                _securityProvider = securityProvider;
            else
                throw new Exception("Security provider already set");
        }

        #region Remote procedure call
        /// <summary>
        /// Convert the network call into an object array of results.
        /// </summary>
        /// <exception cref="System.IO.IOException">
        /// File error
        /// </exception>
        /// <exception cref="System.Net.Sockets.SocketException">
        /// Communication error
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// Service disconnected
        /// </exception>
        /// <param name="methodInfo">
        /// The method info.
        /// </param>
        /// <param name="arguments">
        /// The arguments.
        /// </param>
        /// <returns>
        /// The object array containing the return value followed by the out values.
        /// </returns>
        public object[] PerformRemoteProcedureCall(MethodInfo methodInfo, object[] arguments)
        {
            // Returns the deserialized reply array: the return value followed by the out values.
            // Channel failures are rethrown, and remote failures are rebuilt from the error frame
            // and thrown.
            var methodName = methodInfo.Name;
            var startInvoke = DateTime.Now;
            using (var callInfoStream = BufferPool.GetMBBuffer(Constants.BigResultBufferSize))
            {
                var cancellationToken = new CancellationTokenSource();
                // Encodes into a pooled buffer of BigResultBufferSize bytes with a 30-second limit
                // and returns the number of bytes used.
                callInfoStream.BufferLength = Transcoder.Encode(27042, callInfoStream.Buffer, cancellationToken, TimeSpan.FromSeconds(30), 1, methodName, arguments);
                // Presence of a provider decides both encryption here and the flag that tells the
                // other side to decrypt.
                var authenticated = this._securityProvider != null;
                object[] rpcResult = null;
                BufferPoolItem resultStream;
                // Requests over 1024 bytes are LZ4-compressed.
                var compressed = callInfoStream.BufferLength > 1024;
                var compressedCount = 0;
                int sentCount;
                DateTime dbStartTime;
                TimeSpan dbTime;
                // 10 extra bytes hold the 5-byte header of compressed flag and Int32 length in
                // front of the payload.
                using (var sendArray = BufferPool.GetMBBuffer(callInfoStream.BufferLength + 10))
                {
                    var dtStream = new MemoryStream(sendArray.Buffer);
                    var writer = new BinaryWriter(dtStream);
                    writer.Write(compressed);
                    // The length written is always the uncompressed size, even when a compressed
                    // payload follows.
                    writer.Write(callInfoStream.BufferLength);
                    if (compressed)
                    {
                        using (var compressArray = BufferPool.GetMBBuffer(callInfoStream.BufferLength * 1.004))
                        {
                            // Compresses the whole encoded request and writes only the
                            // compressedCount bytes produced.
                            compressedCount = _compressor.Compress(callInfoStream.Buffer, 0, callInfoStream.BufferLength, compressArray.Buffer, 0);
                            writer.Write(compressArray.Buffer, 0, compressedCount);
                        }
                    }
                    else
                    {
                        writer.Write(callInfoStream.Buffer, 0, callInfoStream.BufferLength);
                    }

                    // The encrypted output buffer is 100 bytes larger than the plain frame.
                    using (var encryptedArray = BufferPool.GetMBBuffer(dtStream.Position + 100))
                    {
                        byte[] transmitted;
                        if (authenticated)
                        {
                            sentCount = _securityProvider.Encrypt(sendArray.Buffer, 0, (int)dtStream.Position, encryptedArray.Buffer, 0);
                            transmitted = encryptedArray.Buffer;
                        }
                        else
                        {
                            transmitted = sendArray.Buffer;
                            sentCount = (int)dtStream.Position;
                        }

                        dbStartTime = DateTime.Now;
                        try
                        {
                            // The transmitted buffer may be longer than the frame, so sentCount
                            // gives the number of bytes the channel must send.
                            resultStream = _channel.Invoke(transmitted, sentCount, authenticated);
                        }
                        catch (Exception ex)
                        {
                            // The exception is tagged with a transmission error code before
                            // rethrowing.
                            OspreyExceptionManager.SetExceptionCode(ex, OspreyCommonExceptions.RpcTransmissionError);
                            if (_channel is OspreyRemoteSession session && session.RetryCount > 0)
                            {
                                // With retries left the channel stays open and the exception is
                                // rethrown for the caller to retry; once retries run out, or for
                                // other channel types, the channel is disposed first.
                                session.RetryCount--;
                                throw;
                            }
                            ((IDisposable)_channel).Dispose();
                            throw;
                        }
                    }

                    dbTime = DateTime.Now - dbStartTime;
                }

                using (resultStream)
                {
                    using (var decoded = BufferPool.GetMBBuffer(resultStream.BufferLength + 100))
                    {
                        byte[] decodedResult = resultStream.Buffer;
                        // Decryption happens only when the call was encrypted and DecryptResult is
                        // true.
                        if (authenticated && DecryptResult)
                        {
                            _securityProvider.Decrypt(resultStream.Buffer, 0, resultStream.BufferLength, decoded.Buffer, 0);
                            decodedResult = decoded.Buffer;
                        }

                        var ms2 = new MemoryStream(decodedResult);
                        var reader = new BinaryReader(ms2);
                        // First byte is the exception flag; when true the frame carries an error
                        // instead of a result.
                        if (reader.ReadBoolean())
                        {
                            var pos = ms2.Position;
                            // int.MaxValue marks a structured exception chain; any other value
                            // means the frame instead holds one string right after the flag.
                            if (reader.ReadInt32() == int.MaxValue)
                            {
                                Exception ex = null;
                                while (reader.ReadBoolean())
                                {
                                    // Inner exception first
                                    ex = new Exception(reader.ReadString(), ex);
                                    // A negative namespace means a plain exception without Osprey
                                    // code data; otherwise code and parameters are restored into
                                    // Data under the same keys the server uses.
                                    var ns = reader.ReadInt32();
                                    if (ns >= 0)
                                    {
                                        ex.Data["NS"] = ns;
                                        ex.Data["Code"] = reader.ReadInt32();
                                        var num = reader.ReadInt32();
                                        ex.Data["NumPar"] = num;
                                        for (int i = 0; i < num; i++)
                                        {
                                            ex.Data[i] = reader.ReadString();
                                        }
                                    }
                                }

                                // After the loop ex is the outermost exception, with the earlier
                                // ones as its inner chain.
                                throw ex;
                            }

                            // Rewinds to just after the flag to read the whole error as a single
                            // string.
                            ms2.Position = pos;
                            var exceptionDetails = reader.ReadString();

                            //Remove irrelevant exception coding for the 3.5 compiled client/gateway
                            if (exceptionDetails.
                                StartsWith("System.Reflection.TargetInvocationException: Exception has been thrown by the target of an invocation. --->"))
                            {
                                exceptionDetails = exceptionDetails.Substring(108);
                            }

                            throw new Exception(exceptionDetails);
                        }

                        // Remaining header: compressed flag, uncompressed length, remote call time
                        // and remote total time, both in milliseconds.
                        var isCompressed = reader.ReadBoolean();
                        var uncompressedLength = reader.ReadInt32();
                        TimeSpan rpcTime = TimeSpan.FromMilliseconds(reader.ReadInt32());
                        TimeSpan rpcTransferTime = TimeSpan.FromMilliseconds(reader.ReadInt32());

                        if (isCompressed)
                        {
                            // Takes every byte after the 17-byte header up to the reply length as
                            // the compressed payload.
                            var rest = reader.ReadBytes((int)(resultStream.BufferLength - ms2.Position));
                            using (var decompress = BufferPool.GetMBBuffer(uncompressedLength))
                            {
                                // The output buffer is sized from the uncompressed length in the
                                // header.
                                _decompressor.Decompress(rest, decompress.Buffer);
                                rpcResult = (object[])_serializer.Deserialize(new MemoryStream(decompress.Buffer));
                            }
                        }
                        else
                        {
                            rpcResult = (object[])_serializer.Deserialize(ms2);
                        }

                        var totalTime = DateTime.Now - startInvoke;
                        // Counts reply payload plus 16 header bytes plus bytes sent: 10240 + 16 +
                        // 1008 = 11264 bytes gives 11 KB.
                        var transferKB = (uncompressedLength + 16 + sentCount) / 1024d;
                        // Round trip minus the remote total time: 150 ms - 40 ms = 110 ms on the
                        // wire, so 11 KB gives 100 KB/s below.
                        var transferTime = dbTime - rpcTransferTime;
                        var transferSpeed = transferKB / transferTime.TotalSeconds;
                        // Local overhead is time outside the channel call; remote overhead is
                        // server time outside the service method.
                        var localOverhead = totalTime - dbTime;
                        var remoteOverhead = rpcTransferTime - rpcTime;
                        var overhead = localOverhead + remoteOverhead;
                        _logger.DebugEnglish($"Transferred {transferKB:F0}KB, {transferTime.TotalMilliseconds:F0}ms ({transferSpeed:F0}KB/s), " +
                            $"total time = {totalTime.TotalMilliseconds:F0}ms, rpc time = {rpcTime.TotalMilliseconds:F0}ms, " +
                            $"total overhead = {overhead.TotalMilliseconds:F0}ms, local overhead = {localOverhead.TotalMilliseconds:F0}ms, " +
                            $"remote overhead = {remoteOverhead.TotalMilliseconds:F0}ms, pct overhead = {overhead.TotalMilliseconds / (totalTime - transferTime).TotalMilliseconds * 100d:F0}%, " +
                            $"efficiency = {rpcTime.TotalMilliseconds / totalTime.TotalMilliseconds * 100d:F0}%");

                        // Small replies skip the speed event so short transfers do not skew the
                        // reported speed.
                        if (uncompressedLength > 15360 && TransferSpeedAvailable != null)
                        {
                            TransferSpeedAvailable(transferSpeed);
                        }

                        // The statistics event is raised for every successful call that has a
                        // subscriber, whatever its size.
                        if (TransferStatAvailable != null)
                        {
                            TransferStatAvailable(new TransferStat
                            {
                                TransferredBytes = uncompressedLength,
                                TransferMilliseconds = transferTime.TotalMilliseconds,
                                TransferSpeed = transferSpeed,
                                OverheadMilliseconds = (int)overhead.TotalMilliseconds,
                                RpcMilliseconds = (int)rpcTime.TotalMilliseconds
                            });
                        }

                        return rpcResult;
                    }
                }
            }
        }
        #endregion
    }
}
