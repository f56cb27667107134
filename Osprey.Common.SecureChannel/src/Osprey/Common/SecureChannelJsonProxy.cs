/*
 * Sends interface method calls to a remote session as JSON and turns the replies back into return
 * values, out parameters or exceptions. SecureChannelJsonRealProxy<T> intercepts each call on T,
 * takes the session's invoke lock and passes the MethodInfo and arguments to
 * SecureChannelJsonProxy.PerformRemoteProcedureCall. That method serializes the call, may deflate
 * and encrypt the packet, and invokes the session. It then decrypts, checks the error flag,
 * inflates and deserializes the reply, and raises transfer statistics events.
 * JsonSerializationBinder resolves type names embedded in typed JSON, and the security provider
 * can be set only once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Text.Json;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Osprey.Common
{
    [Serializable]
    public class TranscoderException : Exception
    {
        public TranscoderException()
        {
        }

        public TranscoderException(string message) : base(message)
        {
        }

        public TranscoderException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Needed so the [Serializable] exception can be rebuilt from SerializationInfo when it is
        /// deserialized.
        /// </summary>
        protected TranscoderException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>An IPAddress (SetSNMPServer) travels as its text; its properties cannot be read or set one by one.</summary>
    internal class IPAddressJsonConverter : Newtonsoft.Json.JsonConverter<System.Net.IPAddress>
    {
        public static readonly IPAddressJsonConverter Instance = new IPAddressJsonConverter();
        /// <summary>
        /// Writes the address's text form; ReadJson parses the same text back.
        /// </summary>
        public override void WriteJson(JsonWriter writer, System.Net.IPAddress value, JsonSerializer serializer) => writer.WriteValue(value.ToString());
        /// <summary>
        /// A JSON null arrives as a null reader value and yields a null address instead of a parse
        /// failure.
        /// </summary>
        public override System.Net.IPAddress ReadJson(JsonReader reader, Type objectType, System.Net.IPAddress existingValue, bool hasExistingValue, JsonSerializer serializer) =>
            reader.Value == null ? null : System.Net.IPAddress.Parse((string)reader.Value);
    }

    /// <summary>
    /// Maps types to simple assembly names plus full type names when writing, and resolves them
    /// back when reading, so JSON written by the typed serializer can carry $type names across
    /// runtimes.
    /// </summary>
    internal class JsonSerializationBinder : ISerializationBinder
    {
        /// <summary>
        /// Static, so every binder instance shares one cache, keyed by "assemblyName:typeName"
        /// after the core library rename below.
        /// </summary>
        static ConcurrentDictionary<string, Type> _typeLookup = new ConcurrentDictionary<string, Type>();

        public void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            // Only the simple assembly name is written, without version or key, which matches
            // TypeNameAssemblyFormatHandling.Simple on the typed serializer.
            assemblyName = serializedType.Assembly.GetName().Name;
            typeName = serializedType.FullName;
        }

        /// <summary>
        /// Lookup order is Type.GetType, then the cache, then an already loaded or newly loaded
        /// assembly, then Type.GetType again, then a retry without ".Core". Each type that is found
        /// is passed through AllowedTypesBinder.Check before it is returned.
        /// </summary>
        public Type BindToType(string assemblyName, string typeName)
        {
            // Generic type names carry assembly names inside them, so the core library name is
            // swapped to whichever one the running runtime uses before any lookup.
            if (Environment.Version.Major < 6)
                typeName = typeName.Replace("System.Private.CoreLib", "mscorlib");
            else
                typeName = typeName.Replace("mscorlib", "System.Private.CoreLib");

            var fqname = assemblyName + ":" + typeName;
            // Found types are returned here without being cached; only types found by the later
            // steps are added to _typeLookup.
            Type t = Type.GetType(typeName);
            if (t != null)
                return AllowedTypesBinder.Check(t, typeName);
            if (_typeLookup.TryGetValue(fqname, out t))
                return AllowedTypesBinder.Check(t, typeName);

            try
            {
                // Prefers an assembly already loaded in the AppDomain; Assembly.Load runs only
                // when none has a matching simple name.
                var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == assemblyName);
                
                if (asm == null)
                    asm = Assembly.Load(assemblyName);
                // Loading can throw FileNotFoundException, which is swallowed so the remaining
                // fallbacks still run.
                t = asm.GetType(typeName);
                if (t != null)
                {
                    _typeLookup[fqname] = t;
                    return AllowedTypesBinder.Check(t, typeName);
                }
            }
            catch (FileNotFoundException)
            {
            }

            t = Type.GetType(typeName);
            if (t != null)
            {
                _typeLookup[fqname] = t;
                return AllowedTypesBinder.Check(t, typeName);
            }

            // Example: "Osprey.Foo.Core" is retried as "Osprey.Foo". Replace removes every ".Core"
            // occurrence, and the recursion ends once no ".Core" suffix is left, with a
            // TypeLoadException.
            if (assemblyName.EndsWith(".Core"))
                return BindToType(assemblyName.Replace(".Core", ""), typeName);

            throw new TypeLoadException("Could not load " + typeName + " from " + assemblyName);
        }
    }
    
    
    // request packet layout
    // bool compressed
    // int payloadLength
    // deflated payload
    public class SecureChannelJsonProxy
    {
        /// <summary>
        /// Shared by all proxies; used only for the per-call transfer trace line.
        /// </summary>
        static IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
        private readonly TimeSpan _timeout;
        private readonly CancellationTokenSource _cancellationToken;
        private readonly IOspreySession _remoteSession;
        /// <summary>
        /// Read once from the session. Below 3 it selects the typeless request serializer and the
        /// Transcoder path for DuoData results.
        /// </summary>
        private readonly int _protocol;
        private SecurityProvider _securityProvider;
        private JsonSerializer _serializer;
        private JsonSerializer _typelessSerializer;
        /// <summary>
        /// When false, the reply is read as it arrives even if the request was encrypted.
        /// </summary>
        public bool DecryptResult { get; set; } = true;

        internal SecureChannelJsonProxy(IOspreySession session, SecurityProvider securityProvider)
        {
            _timeout = session.Timeout;
            _cancellationToken = session.TokenSource;
            _remoteSession = session;
            // The session must also implement IVersionedSecureChannelServiceContract, or this cast
            // throws InvalidCastException.
            _protocol = ((IVersionedSecureChannelServiceContract) session).ProtocolVersion;
            _securityProvider = securityProvider;
            // The typed serializer embeds $type names for every object, and those names are
            // resolved through the binder. It always reads replies, and it writes requests for
            // protocol 3 and above.
            _serializer = new JsonSerializer
            {
                TypeNameHandling = TypeNameHandling.All,
                Formatting = Formatting.None,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Error,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                SerializationBinder = new JsonSerializationBinder()
            };
            _serializer.Converters.Add(DuoDataConverter.Instance); 
            _serializer.Converters.Add(IPAddressJsonConverter.Instance);
            // Writes no type names, for peers using protocol below 3; it otherwise matches the
            // typed serializer's settings.
            _typelessSerializer = new JsonSerializer
            {
                TypeNameHandling = TypeNameHandling.None,
                Formatting = Formatting.None,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Error,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                SerializationBinder = new JsonSerializationBinder()
            };
            _typelessSerializer.Converters.Add(DuoDataConverter.Instance);
            _typelessSerializer.Converters.Add(IPAddressJsonConverter.Instance);
        }

        public event Action<double> TransferSpeedAvailable;
        public event Action<TransferStat> TransferStatAvailable;

        /// <summary>
        /// One-shot setter: it succeeds only while no provider was given to the constructor or an
        /// earlier call; after that it throws.
        /// </summary>
        public void SetSecurityProvider(SecurityProvider securityProvider)
        {
            if (_securityProvider == null)
                _securityProvider = securityProvider;
            else
                throw new Exception("Security provider already set");
        }
        
        /// <summary>
        /// Returns a two-element array: [0] holds the return value and [1] an object[] of out
        /// parameters in declaration order. Remote failures are rethrown as exceptions.
        /// </summary>
        public object[] PerformRemoteProcedureCall(MethodInfo methodInfo, object[] arguments)
        {
            var repName = methodInfo.Name;
            var rpcStartTime = DateTime.Now;
            BufferPoolMemoryStream result;
            DateTime remoteStart;
            bool doEncryption;
            //save locally to stream to compress
            using (var uncompressed = new BufferPoolMemoryStream())
            {
                // Disposing the writers at the end of this block flushes them, so
                // uncompressed.Position afterwards equals the full payload length; leaveOpen keeps
                // the stream usable.
                using (var sw = new StreamWriter(uncompressed, Encoding.UTF8, 20480, true))
                using (JsonWriter jw = new JsonTextWriter(sw))
                {
                    var serializer = _protocol < 3 ? _typelessSerializer : _serializer;
                    // The method name goes first, then each argument followed by a newline, all as
                    // consecutive JSON values.
                    serializer.Serialize(jw, repName);
                    for (int i = 0; i < arguments.Length; i++)
                    {
                        serializer.Serialize(jw, arguments[i]);
                        sw.WriteLine();
                    }
                }

                // Encryption is decided per call from whether a provider exists at this moment.
                doEncryption = (_securityProvider != null);
                // Example: a 1500-byte serialized call is deflated, while a 900-byte one is sent
                // raw.
                var doCompression = uncompressed.Position > 1024; // > 1 KiB

                using (var startPayload = new BufferPoolMemoryStream())
                {
                    BinaryWriter lastWriter = new BinaryWriter(startPayload);
                    // Header is the compression flag, then the uncompressed length as an int, then
                    // the raw or deflated body.
                    lastWriter.Write(doCompression);
                    lastWriter.Write((int) uncompressed.Position);
                    uncompressed.Position = 0;
                    if (doCompression)
                    {
                        // leaveOpen keeps startPayload alive; disposing the DeflateStream writes
                        // its final block before the position is reset.
                        using (var compressor = new DeflateStream(startPayload, CompressionLevel.Fastest, true))
                        {
                            uncompressed.CopyTo(compressor, _timeout, _cancellationToken);
                        }
                    }
                    else
                    {
                        uncompressed.CopyTo(startPayload, _timeout, _cancellationToken);
                    }

                    startPayload.Position = 0;
                    
                    // The whole packet, header included, is encrypted after rewinding to its
                    // start.
                    if (doEncryption) startPayload.Crypt(_securityProvider.CreateEncryptor(), false);

                    remoteStart = DateTime.Now;
                    try
                    {
                        result = _remoteSession.Invoke(startPayload, doEncryption);
                    }
                    catch (Exception ex)
                    {
                        // Tags the exception as a transmission error before rethrowing it.
                        OspreyExceptionManager.SetExceptionCode(ex, OspreyCommonExceptions.RpcTransmissionError);
                        // While retries remain, the count is decremented and the session is left
                        // open. Once they run out, the session is disposed. Either way the
                        // original exception propagates.
                        if (_remoteSession.RetryCount > 0)
                        {
                            _remoteSession.RetryCount--;
                            throw;
                        }
                        else
                        {
                            _remoteSession.Dispose();
                        }
                        throw;
                    }
                }
            }

            using (result)
            {
                var invokeTime = DateTime.Now - remoteStart;
                
                result.Position = 0;
                // Measures the received size before decryption, as it came over the wire.
                var transferKB = result.Length / 1024.0; 

                if (doEncryption && DecryptResult)
                    result.Crypt(_securityProvider.CreateDecryptor(), true);
                var lastReader = new BinaryReader(result);

                // A true first flag marks an error reply, which always ends in a throw.
                if (lastReader.ReadBoolean())
                {
                    var exceptionStreamPos = result.Position;
                    // An int.MaxValue marker means a structured exception chain follows; any other
                    // value is a plain message, so the stream is rewound and read as a
                    // length-prefixed string.
                    if (lastReader.ReadInt32() != int.MaxValue)
                    {
                        result.Position = exceptionStreamPos;
                        var msg = lastReader.ReadString();
                        // When the remote message starts with the TargetInvocationException
                        // wrapper text, the first 108 characters are dropped: the 107-character
                        // prefix plus the character after it.
                        if (msg.StartsWith(
                                "System.Reflection.TargetInvocationException: Exception has been thrown by the target of an invocation. --->"))
                            msg = msg.Substring(108);
                        throw new Exception(msg);
                    }
                    else
                    {
                        Exception ex = null;
                        // Each true flag adds one exception that wraps the previous one as its
                        // inner exception. The last one read is therefore the outermost exception
                        // thrown.
                        while (lastReader.ReadBoolean())
                        {
                            ex = new Exception(lastReader.ReadString(), ex);
                            var exNS = lastReader.ReadInt32();
                            // A negative namespace marks an exception with no code data; otherwise
                            // the code, a parameter count and that many strings follow. The
                            // strings are stored in Data under integer keys 0..n-1.
                            if (exNS >= 0)
                            {
                                ex.Data["NS"] = exNS;
                                ex.Data["Code"] = lastReader.ReadInt32();
                                var exParNr = lastReader.ReadInt32();
                                ex.Data["NumPar"] = exParNr;
                                for (int i = 0; i < exParNr; i++)
                                    ex.Data[i] = lastReader.ReadString();
                            }
                        }

                        throw ex;
                    }
                }

                // Success header: compression flag, byte count, remote processing milliseconds and
                // remote transfer milliseconds, then the body.
                var decompress = lastReader.ReadBoolean();
                var bytesTransferred = lastReader.ReadInt32();
                var processingTime = TimeSpan.FromMilliseconds(lastReader.ReadInt32());
                var transferTime = TimeSpan.FromMilliseconds(lastReader.ReadInt32());
                BufferPoolMemoryStream unpackedResult;
                
                if (decompress)
                {
                    using (var decompressor = new DeflateStream(result, CompressionMode.Decompress, true))
                    {
                        unpackedResult = new BufferPoolMemoryStream();
                        try
                        {
                            // If inflating fails, the new stream is disposed before rethrowing, so
                            // only result remains to be disposed.
                            decompressor.CopyTo(unpackedResult);
                        }
                        catch
                        {
                            unpackedResult.Dispose();
                            throw;
                        }
                    }
                    // at this point new seekable stream is created that can be streamed
                    // initial stream serialized object data was read from is not relevant anymore and can be discarded
                    unpackedResult.Position = 0;
                }
                else
                {
                    unpackedResult = result;
                }

                object[] retval = null;

                using (unpackedResult)
                {
                    // Out parameters are matched to the reply by position, in declaration order.
                    var outParamTypes = methodInfo.GetParameters().Where(x => x.IsOut)
                        .Select(x => x.ParameterType).ToArray();
                    var outParams = new object[outParamTypes.Length];
                    
                    if (_protocol < 3 && methodInfo.ReturnType == typeof(DuoData))
                    {
                        // With protocol below 3, a DuoData result is decoded from the stream by
                        // Transcoder instead of JSON, and no out parameters are read.
                        object singleRetVal = Transcoder.Decode(27042, unpackedResult, _cancellationToken, _timeout, _protocol); //hacky fix for legacy API
                        retval = new[] {singleRetVal, outParams};
                    }
                    else if (_protocol > 2 && methodInfo.ReturnType == typeof(DuoData)) //duo data js object
                    {
                        // Protocol 3 and above sends DuoData as plain JSON for System.Text.Json.
                        // Fields are included, named floating-point literals are accepted, and the
                        // two custom converters are applied.
                        var serializeOptions = new JsonSerializerOptions
                        {
                            IncludeFields = true,
                            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
                            Converters = {DateTimeJsonConverter.Instance, HarmonicsDataTransferConverter.Instance}
                        };
                        var singleRetVal = System.Text.Json.JsonSerializer.Deserialize<DuoData>(unpackedResult, serializeOptions);
                        retval = new object[] { singleRetVal, outParams };
                    }
                    else
                    {
                        // SupportMultipleContent lets the return value and each out parameter be
                        // read as separate top-level JSON values from the one stream.
                        using (TextReader textReader = new StreamReader(unpackedResult, Encoding.UTF8, true,
                            20480, true))
                        using (JsonTextReader reader = new JsonTextReader(textReader)
                        {
                            SupportMultipleContent = true
                        })
                        {
                            // Moves the reader onto the first token so Deserialize starts at the
                            // return value.
                            reader.Read();
                            // A void method still sends a value, which is read as object so the
                            // stream stays aligned for the out parameters.
                            var singleRetVal = _serializer.Deserialize(reader,
                                methodInfo.ReturnType == typeof(void)
                                    ? typeof(object)
                                    : methodInfo.ReturnType);
                            for (int i = 0; i < outParams.Length; i++)
                            {
                                reader.Read(); // advance past retval/outparams array
                                outParams[i] = _serializer.Deserialize(reader, outParamTypes[i]);
                            }
                            
                            retval = new[] {singleRetVal, outParams};
                        }
                    }
                }

                var totalTime = (DateTime.Now - rpcStartTime);
                // The remote transfer time is subtracted from the locally measured invoke time.
                // Example: 500 ms invoke minus 200 ms reported gives 300 ms; 600 KB over 0.3 s
                // gives 2000 KB/s.
                var networkTransferTime = invokeTime - transferTime;

                var speedKbS = transferKB / networkTransferTime.TotalSeconds;
                var localOverhead = totalTime - invokeTime;
                // Remote time outside the procedure itself: the reported transfer time minus the
                // processing time.
                var remoteOverhead = transferTime - processingTime;
                var totalOverhead = localOverhead + remoteOverhead;
                _logger.Trace(OspreyCommonLogs.TransferStat,
                    $"Transferred {transferKB:F0}KB, {networkTransferTime.TotalMilliseconds:F0}ms ({speedKbS:F0}KB/s), total time = {totalTime.TotalMilliseconds:F0}ms, rpc time = {processingTime.TotalMilliseconds:F0}ms, total overhead = {totalOverhead.TotalMilliseconds:F0}ms, local overhead = {localOverhead.TotalMilliseconds:F0}ms, remote overhead = {remoteOverhead.TotalMilliseconds:F0}ms, pct overhead = {totalOverhead.TotalMilliseconds / (totalTime - networkTransferTime).TotalMilliseconds * 100:F0}%, efficiency = {processingTime.TotalMilliseconds / totalTime.TotalMilliseconds * 100:F0}%");

                // The speed event fires only for replies larger than 15 ×
                // OspreyCommonConstants.Kibibyte bytes.
                if (bytesTransferred > OspreyCommonConstants.Kibibyte * 15)
                {
                    TransferSpeedAvailable?.Invoke(speedKbS);
                }

                // Raised for every successful call, whatever its size.
                TransferStatAvailable?.Invoke(new TransferStat()
                {
                    TransferredBytes = bytesTransferred,
                    TransferMilliseconds = networkTransferTime.TotalMilliseconds,
                    TransferSpeed = speedKbS,
                    OverheadMilliseconds = (int) totalOverhead.TotalMilliseconds,
                    RpcMilliseconds = (int) processingTime.TotalMilliseconds
                });

                return retval;
            }
        }
    }

    /// <summary>
    /// A Remoting Proxy, that intercepts instantiation of object implementing specified interface and
    /// device a mechanism to call remote method as if it was local.
    /// </summary>
    /// <typeparam name="T">Type of interface to proxy.</typeparam>
    public class SecureChannelJsonRealProxy<T> : RealProxy, ISecureProxy
    {
        static object _syncLock = new object();
        /// <summary>
        /// Does the actual call work; this class adds locking and the translation to and from
        /// remoting messages.
        /// </summary>
        private readonly SecureChannelJsonProxy _proxy;
        private readonly IOspreySession _session;

        internal SecureChannelJsonRealProxy(IOspreySession session, SecurityProvider securityProvider) :
            base(typeof(T))
        {
            _proxy = new SecureChannelJsonProxy(session, securityProvider);
            _session = session;
            // Re-raises the inner proxy's events from this object, so subscribers only deal with
            // the real proxy.
            _proxy.TransferStatAvailable += (x) => TransferStatAvailable?.Invoke(x);
            _proxy.TransferSpeedAvailable += (x) => TransferSpeedAvailable?.Invoke(x);
        }

        public bool DecryptResult
        {
            get => _proxy.DecryptResult;
            set => _proxy.DecryptResult = value;
        }

        public event Action<double> TransferSpeedAvailable;
        public event Action<TransferStat> TransferStatAvailable;

        public void SetSecurityProvider(SecurityProvider securityProvider)
        {
            _proxy.SetSecurityProvider(securityProvider);
        }

        /// <summary>
        /// Intercepts each call made to object of underlying type T
        /// and routes it as a remote procedure call over the session.
        /// </summary>
        /// <param name="msg">Message instance, containing information about intercepted message.</param>
        /// <returns>Processed message containing return object and/or exception.</returns>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override IMessage Invoke(IMessage msg)
        {
            // Reads the call arguments from the remoting message properties.
            var methodName = (string) msg.Properties["__MethodName"];
            var parameters = (object[]) msg.Properties["__Args"];
            var signature = (Type[]) msg.Properties["__MethodSignature"];
            try
            {
                // TryEnter returns at once, so this loop polls every 50 ms until the session lock
                // is held or the session's token is cancelled. Calls on one session therefore run
                // one at a time.
                bool lockTaken = false;
                do
                {
                    Monitor.TryEnter(_session.SessionInvokeLock, ref lockTaken);
                    if (!lockTaken)
                        _session.TokenSource.Token.Sleep(50);
                } while (!lockTaken && !_session.TokenSource.IsCancellationRequested);
                try
                {
                    // A cancellation that arrives after the lock is taken still aborts the call
                    // before anything is sent.
                    if (lockTaken && !_session.TokenSource.IsCancellationRequested)
                    {
                        var methodCall = msg as IMethodCallMessage;
                        MethodInfo methodInfo = methodCall.MethodBase as MethodInfo;

                        var results = _proxy.PerformRemoteProcedureCall(methodInfo, parameters);
                        var retval = results[0];
                        var outParams = (object[]) results[1];
                        var methodParams = methodInfo.GetParameters();
                        var allArgs = new object[methodParams.Length];
                        // Rebuilds the full argument list: out slots take reply values in order,
                        // other slots echo the caller's arguments. Example: (int a, out string b,
                        // out int c) gives [parameters[0], outParams[0], outParams[1]].
                        for (int i = 0, k = 0; i < methodParams.Length; i++)
                            allArgs[i] = methodParams[i].IsOut ? outParams[k++] : parameters[i];
                        return new ReturnMessage(retval, allArgs, allArgs.Length, null, methodCall);
                    }
                    else
                    {
                        throw new OperationCanceledException();
                    }
                }
                finally
                {
                    // The lock is released only if it was taken, including when the remote call
                    // throws.
                    if (lockTaken)
                        Monitor.Exit(_session.SessionInvokeLock);
                }
            }
            catch (Exception exc)
            {
                // Every failure, including cancellation, is returned as an exception
                // ReturnMessage, so the remoting layer rethrows it to the caller of T.
                return new ReturnMessage(exc, msg as IMethodCallMessage);
            }
        }

        public void Terminate()
        {
            // Terminating is set before Dispose, so the flag is already true while the session is
            // being disposed.
            if (_session != null)
                _session.Terminating = true;
            _session?.Dispose();
        }
    }
}
