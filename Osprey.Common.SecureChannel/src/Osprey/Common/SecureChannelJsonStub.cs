/*
 * Serves one side of a remote procedure channel: it takes a framed, optionally encrypted and
 * Deflate-compressed request, calls the named public method on the session's service target by
 * reflection, and returns a framed JSON reply. The stream overload of Invoke owns the frame: it
 * decrypts, reads the 5-byte request header, decompresses, then hands the JSON body to Dispatch.
 * Dispatch checks authentication and access, deserializes one JSON value per parameter, invokes
 * the method and writes the result after a 14-byte gap. Invoke then fills that gap with the reply
 * header, may compress and encrypt, and turns any failure from Dispatch into an error frame
 * through WriteException. A one-shot inactivity timer, restarted by each successful dispatched
 * call, closes the connection when it fires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Newtonsoft.Json;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common
{
    /// <summary>
    /// Per-session state is read once from the session in the constructor; authentication is the
    /// presence of a security provider or the AutoAuthenticate flag.
    /// </summary>
    public class SecureChannelJsonStub : ISecureStub, ISecureChannelServiceContract, IDisposable
    {
        #region Constants

        /// <summary>
        /// Size threshold in bytes, compared against the whole reply stream including its 14-byte
        /// header, above which a reply is compressed when the target asks for compression.
        /// </summary>
        private const int CompressingLimit = 1024;
        /// <summary>
        /// 15,728,640 bytes (15 MiB); a reply larger than this is compressed even when the target
        /// has not asked for compression, unless compression is disabled or the result is DuoData.
        /// </summary>
        private const int MaxUncompressedSize = 15728640;

        #endregion

        private static IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();

        private readonly IOspreySession _session;
        private readonly TimeSpan _timeout;
        private readonly CancellationTokenSource _cancellationToken;
        private readonly ICallbackTargetInfo _target;
        private readonly int _protocol;

        /// <summary>
        /// Null until set through the SecurityProvider setter or created by the constructor; while
        /// null, encrypted calls are refused unless AutoAuthenticate is true.
        /// </summary>
        private SecurityProvider _securityProvider;

        /// <summary>
        /// Null when the target has no positive inactivity period, in which case no idle disconnect
        /// happens.
        /// </summary>
        private Timer _inactivityTimer;

        /// <summary>
        /// Used both to read the method name and arguments and to write the result and out values;
        /// defaults and nulls are left out of the output, unknown members on input are ignored and
        /// reference loops throw.
        /// </summary>
        private readonly Newtonsoft.Json.JsonSerializer _serializer;

        public SecureChannelJsonStub(IOspreySession session, bool autoAuthenticate = false)
        {
            _session = session;
            _timeout = session.Timeout;
            _cancellationToken = session.TokenSource;
            _target = session.CallbackTarget;
            // The session must also implement IVersionedSecureChannelServiceContract, otherwise
            // this cast throws InvalidCastException; the version chooses how DuoData results are
            // serialized in Dispatch.
            _protocol = ((IVersionedSecureChannelServiceContract)session).ProtocolVersion;
            if (autoAuthenticate)
            {
                // A provider created here makes IsAuthenticated true from the start, and any later
                // assignment through the SecurityProvider setter will then throw.
                _securityProvider = new SecurityProvider();
            }

            if (_target.InactivityTimeoutPeriod > TimeSpan.Zero)
            {
                // A period of -1 ms makes the timer fire once only; Dispatch restarts it with
                // Change after each call.
                _inactivityTimer = new Timer(InactivityTimeout, null, _target.InactivityTimeoutPeriod,
                    TimeSpan.FromMilliseconds(-1));
            }

            _serializer = new Newtonsoft.Json.JsonSerializer()
            {
                TypeNameHandling = TypeNameHandling.None,
                Formatting = Formatting.None,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Error,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                Converters = { IPAddressJsonConverter.Instance },
#pragma warning disable 612
                SerializationBinder = new JsonSerializationBinder(),
#pragma warning restore 612
            };
        }

        /// <summary>
        /// With automatic authentication connections can automatically be successful and the user will not have to login.
        /// </summary>
        public bool AutoAuthenticate { get; set; }

        /// <summary>
        /// Runs on a timer thread, not a call thread; copies the user onto the shared static logger
        /// before logging and then asks the target to close the connection.
        /// </summary>
        private void InactivityTimeout(object state)
        {
            if (_target.Username != null)
            {
                _logger.Username = _target.Username;
                _logger.OspreyUser = _target.OspreyUser;
            }
            _logger.Info(OspreyCommonLogs.InactivityTimeoutClosingConnection,"Inactivity timeout for user {0} - closing connection", _target.Username);
            _target.CloseConnection();
        }

        [Obsolete]
        public BufferPoolItem Invoke(byte[] data, int dataLength, bool encrypt)
        {
            BufferPoolMemoryStream result;
            using (var callStream = new BufferPoolMemoryStream())
            {
                MemoryStream source = new MemoryStream(data);
                // Only the first dataLength bytes are copied, so a larger pooled input array may
                // be passed.
                callStream.CopyFrom(source, _timeout, _cancellationToken, dataLength);

                // The stream overload disposes callStream itself; the surrounding using only
                // covers a failure during the copy.
                result = Invoke(callStream, encrypt);
            }

            using (result)
            {
                // The buffer is sized to the reply length, so the whole reply, already encrypted
                // when that applies, is copied into it.
                var resultItem = BufferPool.GetMBBuffer(result.Length);
                MemoryStream target = new MemoryStream(resultItem.Buffer);
                result.Position = 0;
                result.CopyTo(target, _timeout, _cancellationToken, resultItem.BufferLength);

                return resultItem;
            }
        }

        /// <summary>
        /// Takes ownership of callStream and always disposes it; returns a new stream the caller
        /// must dispose, holding either a result frame (flag false) or an error frame (flag true).
        /// </summary>
        public BufferPoolMemoryStream Invoke(BufferPoolMemoryStream callStream, bool encrypt)
        {
            try
            {
                using (callStream)
                {
                    var startInvoke = DateTime.Now;
                    // Names only threads that have no name yet, since a thread name can be set
                    // just once.
                    if (Thread.CurrentThread.Name == null)
                        Thread.CurrentThread.Name = "Callback";

                    // An encrypted call needs a provider or AutoAuthenticate; this check happens
                    // before decryption, so an unauthenticated call fails here instead of during
                    // decryption.
                    if (IsAuthenticated == false & encrypt == true)
                        throw new Exception("Server gateway is not authenticated.");

                    if (encrypt)
                    {
                        // Decrypts the whole stream in place before the header is read, because
                        // the header is part of the encrypted bytes.
                        callStream.Crypt(_securityProvider.CreateDecryptor(), true);
                    }

                    callStream.Position = 0L;

                    var headerReader = new BinaryReader(callStream);
                    // Request header is 5 bytes: a compressed flag, then the uncompressed length
                    // as Int32.
                    var compressed = headerReader.ReadBoolean();
                    var uncompressedLength = headerReader.ReadInt32();

                    BufferPoolMemoryStream decompress;
                    if (compressed)
                    {
                        // leaveOpen is true so disposing the Deflate stream leaves callStream for
                        // the outer using to dispose.
                        using (var ds = new DeflateStream(callStream, CompressionMode.Decompress, true))
                        {
                            decompress = new BufferPoolMemoryStream();
                            try
                            {
                                var buffer = new byte[81920];
                                long total = 0;
                                int read;
                                while ((read = ds.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    total += read;
                                    // Caps the output at the declared length: with a declared
                                    // length of 1000, a stream inflating to 1200 bytes throws as
                                    // soon as the running total passes 1000, so a small request
                                    // cannot inflate without limit.
                                    if (total > uncompressedLength)
                                        throw new InvalidDataException("Decompressed data exceeds declared length.");
                                    decompress.Write(buffer, 0, read);
                                }
                                decompress.Position = 0;
                            }
                            catch
                            {
                                // The partly filled stream is disposed here because the using
                                // below is never reached on failure.
                                decompress.Dispose();
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // Uncompressed requests are read in place, positioned just after the
                        // 5-byte header; the declared length is not used in this case.
                        decompress = callStream;
                    }

                    using (decompress)
                    {
                        BufferPoolMemoryStream resultStream = null;
                        try
                        {
                            var callTime = TimeSpan.Zero;

                            // Dispatch call
                            resultStream = Dispatch(decompress, out callTime, out var isDuoDataResult);

                            // Example with CompressData on: a 1000-byte payload gives a 1014-byte
                            // stream and stays uncompressed, while a 1011-byte payload gives 1025
                            // bytes and is compressed; DuoData results are never compressed here.
                            var doCompress =
                                isDuoDataResult == false &&
                                _target.DisableCompression == false &&
                                (resultStream.Length > CompressingLimit && _target.CompressData ||
                                 resultStream.Length > MaxUncompressedSize);

                            // Overwrites the 14 bytes Dispatch reserved at the start: exception
                            // flag, compressed flag, payload length, call time and total time.
                            resultStream.Position = 0;
                            var headerWriter = new BinaryWriter(resultStream);
                            headerWriter.Write(false);   // No exception
                            headerWriter.Write(doCompress);
                            // After the two flags the position is 2, so this is the payload
                            // length: a 2014-byte stream gives 2014 - 2 - 12 = 2000. It is taken
                            // before compression, so it is the uncompressed size.
                            var compressedSize = (int)(resultStream.Length - resultStream.Position - 12);
                            headerWriter.Write(compressedSize);
                            headerWriter.Write((int)callTime.TotalMilliseconds);
                            var stopWatchPosition = resultStream.Position;
                            // Placeholder for the total elapsed time, patched after compression so
                            // that time is included.
                            headerWriter.Write(0);

                            if (doCompress)
                            {
                                // Position 14, the start of the payload, where compressed bytes
                                // will overwrite the uncompressed ones.
                                long mark = resultStream.Position;
                                using (var compressBuffer = new BufferPoolMemoryStream())
                                {
                                    using (var cs = new DeflateStream(compressBuffer, CompressionLevel.Fastest, true))
                                    {
                                        // Copies from the mark to the end into a separate buffer,
                                        // so the payload is fully read before any of it is
                                        // overwritten.
                                        resultStream.CopyTo(cs, _timeout, _cancellationToken, -1);
                                    }
                                    compressBuffer.Position = 0;

                                    resultStream.Position = mark;
                                    compressBuffer.CopyTo(resultStream, _timeout, _cancellationToken, -1);
                                    // Truncates to the end of the compressed bytes so no leftover
                                    // uncompressed tail is sent.
                                    resultStream.SetLength(resultStream.Position);
                                }
                            }

                            resultStream.Position = stopWatchPosition;
                            // Milliseconds from the start of Invoke, covering decryption,
                            // decompression, dispatch, serialization and compression but not reply
                            // encryption.
                            headerWriter.Write((int)(DateTime.Now - startInvoke).TotalMilliseconds);

                            if (encrypt)
                            {
                                // The reply is encrypted only for an encrypted request and only
                                // when the target asks for encryption; otherwise it goes back in
                                // plain form.
                                if (_target.EncryptData)
                                    resultStream.Crypt(_securityProvider.CreateEncryptor(), false);
                            }

                            return resultStream;
                        }
                        catch (Exception remoteEx)
                        {
                            resultStream?.Dispose();

                            // Reflection wraps exceptions from the service method, so the inner
                            // exception is reported instead of the wrapper.
                            if (remoteEx is TargetInvocationException && remoteEx.InnerException != null)
                                remoteEx = remoteEx.InnerException;

                            if (_target.Username != null)
                            {
                                _logger.Username = _target.Username;
                                _logger.OspreyUser = _target.OspreyUser;
                            }

                            // I/O, socket and oversized-result failures are logged at Info with
                            // the exception as a message argument, all others at Warn.
                            if (remoteEx is IOException || remoteEx is System.Net.Sockets.SocketException || OspreyExceptionManager.IsCode(remoteEx, OspreyCommonExceptions.ChunkSizeTooBig))
                            {
                                _logger.Info(OspreyCommonLogs.ErrorWhileExecutingFunction,"An error occurred while executing function: {0}",
                                    remoteEx);
                            }
                            else
                            {
                                _logger.Warn(OspreyCommonLogs.ErrorWhileExecutingFunction,"An error occurred while executing function",
                                    remoteEx);
                            }

                            // Error frame: true flag, int.MaxValue marker, then each exception
                            // preceded by a true flag, closed by false; the client reads it as a
                            // chain.
                            var errorStream = new BufferPoolMemoryStream();
                            var headerWriter = new BinaryWriter(errorStream);
                            headerWriter.Write(true);   // Exception
                            headerWriter.Write(int.MaxValue);
                            WriteException(headerWriter, remoteEx);
                            headerWriter.Write(false);   // No more exceptions

                            if (encrypt)
                            {
                                if (_target.EncryptData)
                                    errorStream.Crypt(_securityProvider.CreateEncryptor(), false);
                            }

                            return errorStream;
                        }
                    }
                }
            }
            catch (TargetInvocationException ex)
            {
                // Failures outside the inner handler, such as refused authentication, decryption
                // or decompression errors, reach the caller as a plain Exception carrying only the
                // message.
                throw new Exception(ex.InnerException.Message);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Writes innermost exceptions first through recursion, so the outermost, marked first, is
        /// written last; each entry is a true flag, a text and an Osprey code block or -1.
        /// </summary>
        private void WriteException(BinaryWriter bw, Exception ex, bool first = true)
        {
            // If we have an inner exception write this...
            if (ex.InnerException != null)
                WriteException(bw, ex.InnerException, false);

            // Exception object next
            bw.Write(true);

            // First exception write the full exception info including stack etc...
            if (first)
            {
                // Splits off the type name: "System.InvalidOperationException: bad state at ..."
                // becomes "bad state at ...", keeping the inner exception text and stack trace
                // that ToString adds.
                var parts = ex.ToString().Split(
                    new[] { ':' }, 2);

                if (parts.Length > 1)
                {
                    bw.Write(parts[1].TrimStart());
                }
                else
                {
                    bw.Write(parts[0].TrimStart());
                }
            }
            else
            {
                // Inner exceptions send only their message, since the outermost text from ToString
                // already includes them.
                bw.Write(ex.Message);
            }

            // Osprey exceptions are enhanced with the exception code
            if (ex.Data.Contains("NS") && ex.Data.Contains("Code") && ex.Data.Contains("NumPar"))
            {
                // Namespace and code come from the Data entries added to Osprey exceptions; the
                // casts throw if those entries are not int.
                bw.Write((int)ex.Data["NS"]);
                bw.Write((int)ex.Data["Code"]);

                // Parameters are stored in Data under the integer keys 0 to NumPar - 1 and are
                // sent as strings, null becoming an empty string.
                int num = (int)ex.Data["NumPar"];
                bw.Write(num);

                for (int i = 0; i < num; i++)
                {
                    // Write exception parameters, if any
                    if (ex.Data[i] == null)
                        bw.Write(string.Empty);
                    else
                        bw.Write(ex.Data[i].ToString());
                }
            }
            else
            {
                // Normal non-osprey exceptions have negative namespace
                bw.Write(-1);
            }
        }

        /// <summary>
        /// Reads the method name and arguments as consecutive JSON values, invokes the method, and
        /// returns a stream whose first 14 bytes are left empty for the header Invoke writes;
        /// callTime covers only the method call.
        /// </summary>
        private BufferPoolMemoryStream Dispatch(BufferPoolMemoryStream callInfoStream, out TimeSpan callTime, out bool isDuoDataResult)
        {
            // leaveOpen is true so the caller's using keeps ownership of the stream.
            using (var sr = new StreamReader(callInfoStream, Encoding.UTF8, true, 20480, true))
            {
                // SupportMultipleContent lets several top-level JSON values follow each other: the
                // method name first, then one value per parameter.
                using (var reader = new JsonTextReader(sr) { SupportMultipleContent = true })
                {
                    // Read moves to the first token before Deserialize; each argument below needs
                    // the same step.
                    reader.Read();
                    var methodName = _serializer.Deserialize<string>(reader);

#pragma warning disable CA1307 // Specify StringComparison
                    MethodInfo methodInfo = null;
                    // Matched by name among all public methods of the runtime type; if two public
                    // methods share the name, SingleOrDefault throws instead of returning null.
                    methodInfo = _target.ServiceTarget.GetType().GetMethods().SingleOrDefault(m => m.Name == methodName);
                    if (methodInfo == null)
                        throw OspreyExceptionManager.CreateException<NotSupportedException, OspreyCommonExceptions>(OspreyCommonExceptions.MethodNotSupported, "Method '{0}' not supported",
                            methodName);

                    // Unauthenticated callers may use only methods listed as allowed without
                    // authentication; access rights are checked for all callers after this.
                    if (IsAuthenticated == false && _target.AllowedNonAuthenticatedMethods.Contains(methodName) == false)
                        throw new Exception("Client not non-authenticated on " + methodName);

                    if (!_target.UserMayAccessMethod(methodName))
                        throw OspreyExceptionManager.CreateException(OspreyCommonExceptions.UserNotAuthorised, "User {0} not authorised to access method {1}", _target.Username, methodName);
#pragma warning restore CA1307 // Specify StringComparison

                    // A JSON value is read for every parameter, out parameters included, in
                    // declaration order.
                    var parameterTypes = methodInfo.GetParameters().Select(x => x.ParameterType).ToArray();
                    var arguments = new object[parameterTypes.Length];
                    for (var i = 0; i < arguments.Length; i++)
                    {
                        var parameterType = parameterTypes[i];

                        reader.Read();

                        // Read next argument.
                        arguments[i] = _serializer.Deserialize(reader, parameterType);
                    }

                    var parameters = methodInfo.GetParameters();
                    // Chooses the reply format: DuoData results skip compression in Invoke and use
                    // System.Text.Json below when the protocol is above 2.
                    isDuoDataResult = methodInfo.ReturnType == typeof(DuoData);

                    var outParameters = new List<int>();
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        if (parameters[i].IsOut)
                            outParameters.Add(i);
                    }

                    var dbStart = DateTime.Now;
                    // Reflection writes out values back into arguments, which is why their indexes
                    // were collected above.
                    var result = methodInfo.Invoke(_target.ServiceTarget, arguments);
                    callTime = DateTime.Now - dbStart;

                    // Restarts the one-shot idle timer after a call that returned; "Pong" calls
                    // and calls that throw do not restart it.
                    if (_inactivityTimer != null && methodInfo.Name != "Pong")
                    {
                        _inactivityTimer.Change(_target.InactivityTimeoutPeriod, TimeSpan.FromMilliseconds(-1));
                    }

                    var outArguments = new object[outParameters.Count];
                    var cnt = 0;
                    foreach (var para in outParameters)
                    {
                        outArguments[cnt++] = arguments[para];
                    }

                    BufferPoolMemoryStream resultStream = new BufferPoolMemoryStream();
                    try
                    {
                        // Reserves the 14-byte header so the JSON starts after it.
                        resultStream.SetLength(14);
                        resultStream.Position = 14;
                        // With protocol above 2 a DuoData result is written with System.Text.Json
                        // and its own converters, and out values are not written.
                        if (_protocol > 2 && result is DuoData duoData)
                        {
                            System.Text.Json.JsonSerializer.Serialize(resultStream, duoData, new JsonSerializerOptions
                            {
                                IncludeFields = true,
                                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                                Converters =
                                    {
                                        DateTimeJsonConverter.Instance,
                                        HarmonicsDataTransferConverter.Instance,
                                    },
                            });
                        }
                        else
                        {
                            using (var sw = new StreamWriter(resultStream, Encoding.UTF8, 20480, true))
                            {
                                using (var writer = new JsonTextWriter(sw))
                                {
                                    _serializer.Serialize(writer, result);
                                    // Each value ends with a newline: the return value first, then
                                    // each out value in parameter order.
                                    sw.WriteLine();
                                    foreach (var parameter in outArguments)
                                    {
                                        _serializer.Serialize(writer, parameter);
                                        sw.WriteLine();
                                    }
                                }
                            }
                        }
                    }
                    catch (NotSupportedException jsonException)
                    {
                        // A NotSupportedException during serialization is reported as an oversized
                        // result.
                        resultStream?.Dispose();
                        throw OspreyExceptionManager.CreateException(OspreyCommonExceptions.ChunkSizeTooBig, jsonException, "Could not serialize return result, the chunk size > {0}",
                            Constants.BigResultBufferSize);
                    }
                    catch (Exception jsonException)
                    {
                        resultStream?.Dispose();
                        // The message text is the only way this case is recognised as an oversized
                        // result; other serialization failures become ErrorSerializingResult.
                        if (jsonException.Message.Contains("Buffer exceeds maximum memory"))
                        {
                            throw OspreyExceptionManager.CreateException(OspreyCommonExceptions.ChunkSizeTooBig, jsonException,
                                "Could not serialize return result, the chunk size > {0}",
                                Constants.BigResultBufferSize);
                        }
                        throw OspreyExceptionManager.CreateException(OspreyCommonExceptions.ErrorSerializingResult,
                            "An error occurred while serializing the result", jsonException);
                    }
                    finally
                    {
                        // The result and out values are disposed whether serialization succeeded
                        // or not, so the service method must not keep using them.
                        if (result is IDisposable disposable)
                            disposable.Dispose();

                        foreach (var param in outArguments)
                        {
                            if (param is IDisposable disposable2)
                                disposable2.Dispose();
                        }
                    }

                    // The caller owns the returned stream.
                    return resultStream;
                }
            }
        }

        /// <summary>
        /// Write only property.
        /// </summary>
        public SecurityProvider SecurityProvider
        {
            // Can be set once only; a second assignment, or any assignment after the constructor
            // created a provider, throws.
            set
            {
                if (_securityProvider != null)
                    throw new Exception("Server gateway is already authenticated.");

                _securityProvider = value;
            }
        }

        #region Helper methods
        private bool IsAuthenticated
        {
            // Either condition counts; AutoAuthenticate does not create a provider.
            get { return _securityProvider != null || AutoAuthenticate; }
        }
        #endregion

        public void Dispose()
        {
            // Stops the idle timer; the session and security provider are not disposed here.
            _inactivityTimer?.Dispose();
        }
    }
}
