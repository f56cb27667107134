/*
 * Turns calls on an interface into remote procedure calls over a session. A RealProxy intercepts
 * each call, waits for the session's invoke lock and passes the call to SecureChannelJsonProxy.
 * That class writes the method name and arguments as JSON, deflates bodies over 1024 bytes,
 * encrypts the packet when a security provider is set and sends it through the session. It then
 * reads the reply, rethrowing remote exceptions or decoding the return value and out parameters,
 * and reports timing statistics. JsonSerializationBinder maps type names in the JSON to types, and
 * the factories build proxies or stubs only for protocol versions 3 and 4.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;

namespace Osprey.Common {
internal class JsonSerializationBinder : ISerializationBinder {
	/// <summary>
	/// Cache keyed "assembly:type", shared by every binder instance; it is only filled when a type
	/// is found past the first Type.GetType attempt.
	/// </summary>
	private static readonly ConcurrentDictionary<string, Type> _typeLookup = new ConcurrentDictionary<string, Type>();

	/// <summary>
	/// Only the short assembly name is written, with no version, so the reading side finds the type
	/// by name alone.
	/// </summary>
	public void BindToName(Type serializedType, out string assemblyName, out string typeName) {
		assemblyName = serializedType.Assembly.GetName().Name;
		typeName = serializedType.FullName;
	}

	/// <summary>
	/// Resolution order: Type.GetType on the name, the cache, the assembly by short name,
	/// Type.GetType again, then a retry with ".Core" removed from the assembly name; each found
	/// type goes through AllowedTypesBinder.Check.
	/// </summary>
	public Type BindToType(string assemblyName, string typeName) {
		// Generic type names embed the assemblies of their type arguments, so the core library
		// name is rewritten to the one this runtime uses; .NET Framework reports major version 4
		// and gets "mscorlib".
		if(Environment.Version.Major < 6) {
			typeName = typeName.Replace("System.Private.CoreLib", "mscorlib");
		} else {
			typeName = typeName.Replace("mscorlib", "System.Private.CoreLib");
		}

		var nameKey = assemblyName + ":" + typeName;
		var resolvedType = Type.GetType(typeName);
		if(resolvedType != null) return AllowedTypesBinder.Check(resolvedType, typeName);
		if(_typeLookup.TryGetValue(nameKey, out resolvedType)) return AllowedTypesBinder.Check(resolvedType, typeName);

		try {
			// An assembly that is already loaded is preferred; Assembly.Load runs only when none
			// matches, and a FileNotFoundException from it falls through to the later steps.
			var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == assemblyName);
			if(assembly == null) {
				assembly = Assembly.Load(assemblyName);
			}
			resolvedType = assembly.GetType(typeName);
			if(resolvedType != null) {
				_typeLookup[nameKey] = resolvedType;
				return AllowedTypesBinder.Check(resolvedType, typeName);
			}
		} catch(FileNotFoundException) {
		}

		resolvedType = Type.GetType(typeName);
		if(resolvedType != null) {
			_typeLookup[nameKey] = resolvedType;
			return AllowedTypesBinder.Check(resolvedType, typeName);
		}

		// For example, "Osprey.Common.Core" is retried as "Osprey.Common"; Replace removes every
		// ".Core" in the name, not just the suffix.
		if(assemblyName.EndsWith(".Core")) {
			return BindToType(assemblyName.Replace(".Core", ""), typeName);
		}

		throw new TypeLoadException("Could not load " + typeName + " from " + assemblyName);
	}
}

public class SecureChannelJsonProxy : IDisposable {
	private static readonly IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>(true);

	private readonly TimeSpan _timeout;
	private readonly CancellationTokenSource _cancellationToken;
	private readonly IOspreySession _remoteSession;
	private readonly int _protocol;

	/// <summary>
	/// Null means packets travel unencrypted; it is set by the constructor or once through
	/// SetSecurityProvider and cleared by Dispose.
	/// </summary>
	private SecurityProvider _securityProvider;

	private readonly JsonSerializer _serializer;
	/// <summary>
	/// Writes no "$type" names; requests use it only below protocol 3, while non-DuoData replies
	/// are always read with _serializer.
	/// </summary>
	private readonly JsonSerializer _typelessSerializer;

	/// <summary>
	/// When false, a reply is parsed as it arrived even if a security provider is set.
	/// </summary>
	public bool DecryptResult { get; set; } = true;

	internal SecureChannelJsonProxy(IOspreySession session, SecurityProvider securityProvider) {
		_timeout = session.Timeout;
		_cancellationToken = session.TokenSource;
		_remoteSession = session;
		// The session must implement IVersionedSecureChannelServiceContract, or this cast throws.
		_protocol = ((IVersionedSecureChannelServiceContract) session).ProtocolVersion;
		_securityProvider = securityProvider;

		_serializer = new JsonSerializer {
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

		_typelessSerializer = new JsonSerializer {
			TypeNameHandling = TypeNameHandling.None,
			Formatting = Formatting.None,
			DefaultValueHandling = DefaultValueHandling.Ignore,
			NullValueHandling = NullValueHandling.Ignore,
			ReferenceLoopHandling = ReferenceLoopHandling.Error,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			SerializationBinder = new JsonSerializationBinder()
		};
		_typelessSerializer.Converters.Add(DuoDataConverter.Instance);
	}

	/// <summary>
	/// Allowed only while no provider is set, so a second call throws even with the same object;
	/// after Dispose a provider can be set again.
	/// </summary>
	public void SetSecurityProvider(SecurityProvider securityProvider) {
		if(_securityProvider == null) {
			_securityProvider = securityProvider;
		} else {
			throw new Exception("Security provider already set");
		}
	}

	/// <summary>
	/// Returns a two-element array: the return value, then an object[] holding the out parameter
	/// values in declaration order.
	/// </summary>
	public object[] PerformRemoteProcedureCall(MethodInfo methodInfo, object[] arguments) {
		var methodName = methodInfo.Name;
		var rpcTotalTime = DateTime.Now;

		BufferPoolMemoryStream compressed;
		DateTime rpcInvokeStart;
		bool useSecurity;
		
		// Request body is the method name as a JSON string, then each argument as a JSON value
		// followed by a newline.
		using(var buffer = new BufferPoolMemoryStream()) {
			// leaveOpen keeps the buffer alive after the writers flush on dispose, so its Position
			// is then the body length.
			using(var writer = new StreamWriter(buffer, Encoding.UTF8, 20480, true)) {
				using(var writerJson = new JsonTextWriter(writer)) {
					var serializer = _protocol < 3 ? _typelessSerializer : _serializer;
					serializer.Serialize(writerJson, methodName);
					for(var argIndex = 0; argIndex < arguments.Length; argIndex++) {
						serializer.Serialize(writerJson, arguments[argIndex]);
						writer.WriteLine();
					}
				}
			}

			useSecurity = _securityProvider != null;
			// A body of exactly 1024 bytes is still sent uncompressed.
			var shouldCompress = buffer.Position > 1024;

			// Packet layout: a bool compression flag, an int32 uncompressed body length, then the
			// raw or deflated body.
			using(var newPacket = new BufferPoolMemoryStream()) {
				// Write out a header.
				var packetWriter = new BinaryWriter(newPacket);
				packetWriter.Write(shouldCompress);
				packetWriter.Write((int) buffer.Position);
				buffer.Position = 0;

				if(shouldCompress) {
					// Disposing the DeflateStream writes its final block; leaveOpen keeps
					// newPacket usable afterwards.
					using(var deflateStream = new DeflateStream(newPacket, CompressionLevel.Fastest, true)) {
						buffer.CopyTo(deflateStream, _timeout, _cancellationToken);
					}
				} else {
					buffer.CopyTo(newPacket, _timeout, _cancellationToken);
				}

				// Go back to the beginning so we can read our data out.
				newPacket.Position = 0;
				// Encryption covers the whole packet, header included.
				if(useSecurity) {
					using(var encryptor = _securityProvider.CreateEncryptor()) {
						newPacket.Crypt(encryptor, false);
					}
				}

				// Started after encryption, so rpcTime measures the session round trip.
				rpcInvokeStart = DateTime.Now;
				try {
					compressed = _remoteSession.Invoke(newPacket, useSecurity);
				} catch(Exception e) {
					// Each failure is tagged with an error code; while retries remain, the counter
					// drops and the session is kept; at zero the session is disposed. This method
					// does not repeat the call.
					e.SetExceptionCode(OspreyCommonExceptions.ErrorPerformingRpc);

					if(_remoteSession.RetryCount > 0) {
						_remoteSession.RetryCount--;
						throw;
					}

					_remoteSession.Dispose();
					throw;
				}
			}
		}
		// Read the result of the call.
		using(compressed) {
			var rpcTime = DateTime.Now - rpcInvokeStart;

			compressed.Position = 0;
			// Size in KB of the reply as received, before decryption or decompression.
			var bytesTransferred = compressed.Length / 1024.0;
			if(useSecurity && DecryptResult) {
				using(var decryptor = _securityProvider.CreateDecryptor()) {
					compressed.Crypt(decryptor, true);
				}
			}
			var reader = new BinaryReader(compressed);
			// Reply starts with an exception flag. When set, an int32 equal to int.MaxValue marks
			// a structured chain; otherwise the position is rewound because those four bytes
			// belonged to a length-prefixed message string.
			var wasException = reader.ReadBoolean();
			if(wasException) {
				var startPos = compressed.Position;
				var hasExceptionData = reader.ReadInt32() == int.MaxValue;
				if(!hasExceptionData) {
					compressed.Position = startPos;
					var exceptionAsString = reader.ReadString();
					if(exceptionAsString.StartsWith("System.Reflection.TargetInvocationException: Exception has been thrown by the target of an invocation. --->")) {
						// 108 skips the 107-character marker and the one character after it,
						// leaving only the inner message.
						exceptionAsString = exceptionAsString.Substring(108);
					}

					throw new Exception(exceptionAsString);
				}

				Exception topException = null;
				// Each entry is preceded by a true flag. Every new exception wraps the previous
				// one, so entries A then B throw B with inner A. A negative namespace means the
				// entry has no code or parameters. If the first flag is false, throw null raises
				// NullReferenceException.
				while(reader.ReadBoolean()) {
					topException = new Exception(reader.ReadString(), topException);
					var nameSpace = reader.ReadInt32();
					if(nameSpace < 0) continue;

					topException.Data["NS"] = nameSpace;
					topException.Data["Code"] = reader.ReadInt32();

					var numPar = reader.ReadInt32();
					topException.Data["NumPar"] = numPar;

					for(var parIndex = 0; parIndex < numPar; parIndex++) {
						// Parameters sit under integer keys 0 to NumPar-1, next to the "NS",
						// "Code" and "NumPar" keys.
						topException.Data[parIndex] = reader.ReadString();
					}
				}

				throw topException;
			}

			// Success header: compression flag, data size, remote deserialize time and remote
			// response time, both in milliseconds; the body follows.
			var useCompression = reader.ReadBoolean();
			var transferredDataSize = reader.ReadInt32();
			var dataDeserilizeTime = TimeSpan.FromMilliseconds(reader.ReadInt32());
			var remoteResponseTime = TimeSpan.FromMilliseconds(reader.ReadInt32());

			BufferPoolMemoryStream decompressed;
			if(useCompression) {
				using(var deflateStream = new DeflateStream(compressed, CompressionMode.Decompress, true)) {
					decompressed = new BufferPoolMemoryStream();
					try {
						deflateStream.CopyTo(decompressed);
					} catch {
						// The new stream is disposed if decompression fails, because it is not yet
						// inside a using block.
						decompressed.Dispose();
						throw;
					}
				}
				decompressed.Position = 0;
			} else {
				decompressed = compressed;
			}

			object[] returnArray;
			using(decompressed) {
				// Only parameters marked out count; their by-ref types are reduced to element
				// types. Plain ref parameters are not read back.
				var outTypes = methodInfo.GetParameters().Where(x => x.IsOut).Select(x => x.ParameterType.IsByRef ? x.ParameterType.GetElementType() : x.ParameterType).ToArray();
				var outValues = new object[outTypes.Length];
				// DuoData returns use Transcoder below protocol 3 and System.Text.Json above 2; no
				// out values are read, so that slot holds nulls.
				if(_protocol < 3 && methodInfo.ReturnType == typeof(DuoData)) {
					var returnValue = Transcoder.Decode(DataType.DuoData, decompressed, _cancellationToken, _timeout, _protocol);

					returnArray = new object[] {
						returnValue, outValues
					};
				} else if(_protocol > 2 && methodInfo.ReturnType == typeof(DuoData)) {
					var returnValue = System.Text.Json.JsonSerializer.Deserialize<DuoData>(decompressed, new System.Text.Json.JsonSerializerOptions {
						IncludeFields = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
						Converters = {DateTimeJsonConverter.Instance, HarmonicsDataTransferConverter.Instance}
					});
					returnArray = new object[] {
						returnValue, outValues
					};
				} else {
					using(var reader2 = new StreamReader(decompressed, Encoding.UTF8, true, 20480, true)) {
						// Consecutive JSON values are read: first the return value (void reads as
						// object), then one value per out parameter; each Read moves to the next
						// value's first token.
						using(var jsonReader = new JsonTextReader(reader2) {SupportMultipleContent = true}) {
							jsonReader.Read();
							var deserializedObject = _serializer.Deserialize(jsonReader, methodInfo.ReturnType == typeof(void) ? typeof(object) : methodInfo.ReturnType);
							for(var x = 0; x < outValues.Length; x++) {
								jsonReader.Read();

								outValues[x] = _serializer.Deserialize(jsonReader, outTypes[x]);
							}

							returnArray = new[] {
								deserializedObject, outValues
							};
						}
					}

				}
			}

			var rpcRemoteTotalTime = DateTime.Now - rpcTotalTime;

			// Example: invoke at 10ms, reply at 110ms, end at 130ms, remote response 60ms,
			// deserialize 40ms, 200KB: transfer 40ms, 5000KB/s, local overhead 30ms, remote
			// overhead 20ms, total overhead 50ms.
			var onlyTransferTime = rpcTime - remoteResponseTime;
			var transferSpeed = bytesTransferred / onlyTransferTime.TotalSeconds;

			var localOverhead = rpcRemoteTotalTime - rpcTime;
			var remoteOverhead = remoteResponseTime - dataDeserilizeTime;
			var totalOverhead = localOverhead + remoteOverhead;
			_logger.Trace(OspreyCommonLogs.RpcStats, $"Transferred {bytesTransferred:F0}KB, {onlyTransferTime.TotalMilliseconds:F0}ms ({transferSpeed:F0}KB/s), total time = {rpcRemoteTotalTime.TotalMilliseconds:F0}ms, rpc time = {dataDeserilizeTime.TotalMilliseconds:F0}ms, total overhead = {totalOverhead.TotalMilliseconds:F0}ms, local overhead = {localOverhead.TotalMilliseconds:F0}ms, remote overhead = {remoteOverhead.TotalMilliseconds:F0}ms, pct overhead = {totalOverhead.TotalMilliseconds / (rpcRemoteTotalTime - onlyTransferTime).TotalMilliseconds * 100:F0}%, efficiency = {dataDeserilizeTime.TotalMilliseconds / rpcRemoteTotalTime.TotalMilliseconds * 100:F0}%");

			// Speed is reported only when the header's size exceeds 15 * 1024 = 15360.
			if(transferredDataSize > 15 * 1024) {
				TransferSpeedAvailable?.Invoke(transferSpeed);
			}

			TransferStatAvailable?.Invoke(new TransferStat {
				TransferredBytes = transferredDataSize, TransferMilliseconds = onlyTransferTime.TotalMilliseconds, TransferSpeed = transferSpeed, OverheadMilliseconds = (int) totalOverhead.TotalMilliseconds,
				RpcMilliseconds = (int) dataDeserilizeTime.TotalMilliseconds
			});

			return returnArray;
		}
	}

	public event Action<double> TransferSpeedAvailable;
	public event Action<TransferStat> TransferStatAvailable;

	/// <summary>
	/// Releases only the security provider; the session is left open.
	/// </summary>
	public void Dispose() {
		_securityProvider?.Dispose();
		_securityProvider = null;
	}
}

public class SecureChannelJsonRealProxy<T> : RealProxy, ISecureProxy {
	private static readonly object _syncLock = new object();

	private readonly SecureChannelJsonProxy _proxy;
	private readonly IOspreySession _session;

	internal SecureChannelJsonRealProxy(IOspreySession session, SecurityProvider securityProvider) : base(typeof(T)) {
		_proxy = new SecureChannelJsonProxy(session, securityProvider);
		_session = session;

		// Events are re-raised, so subscribers on this proxy see every call's statistics.
		_proxy.TransferStatAvailable += x => { TransferStatAvailable?.Invoke(x); };
		_proxy.TransferSpeedAvailable += x => { TransferSpeedAvailable?.Invoke(x); };
	}

	public bool DecryptResult {
		get => _proxy.DecryptResult;
		set => _proxy.DecryptResult = value;
	}

	public event Action<double> TransferSpeedAvailable;
	public event Action<TransferStat> TransferStatAvailable;

	public void SetSecurityProvider(SecurityProvider securityProvider) {
		_proxy.SetSecurityProvider(securityProvider);
	}

	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.Infrastructure)]
	public override IMessage Invoke(IMessage msg) {
		var methodName = (string) msg.Properties["__MethodName"];
		var args = (object[]) msg.Properties["__Args"];
		var methodSignature = (Type[]) msg.Properties["__MethodSignature"];

		try {
			bool lockTaken = false;
			do {
				// TryEnter without a timeout returns at once, so the loop does its own waiting.
				Monitor.TryEnter(_session.SessionInvokeLock, ref lockTaken);
				if(!lockTaken) {
					_session.TokenSource.Token.Sleep(50);
				}
			} while(!lockTaken && !_session.TokenSource.IsCancellationRequested);

			try {
				// Cancellation seen after taking the lock still ends with
				// OperationCanceledException, and the lock is released in finally.
				if(lockTaken && !_session.TokenSource.IsCancellationRequested) {
					var methodCall = msg as IMethodCallMessage;
					var methodInfo = methodCall.MethodBase as MethodInfo;

					// Invoke the method remotely.
					var decodedResults = _proxy.PerformRemoteProcedureCall(methodInfo, args);
					var returnValue = decodedResults[0];
					var outValues = (object[]) decodedResults[1];
					var parameters = methodInfo.GetParameters();
					var allArgs = new object[parameters.Length];
					// Example: (int a, out string b, out int c) with args [5, null, 0] and out
					// values ["x", 7] gives [5, "x", 7].
					for(int i = 0, k = 0; i < parameters.Length; i++) {
						allArgs[i] = parameters[i].IsOut ? outValues[k++] : args[i];
					}
					return new ReturnMessage(returnValue, allArgs, allArgs.Length, null, methodCall);
				}

				throw new OperationCanceledException();
			} finally {
				if(lockTaken) {
					Monitor.Exit(_session.SessionInvokeLock);
				}
			}
		} catch(Exception e) {
			return new ReturnMessage(e, msg as IMethodCallMessage);
		}
	}

	/// <summary>
	/// Terminating is set before the session is disposed; the proxy's disposal then drops the
	/// security provider.
	/// </summary>
	public void Terminate() {
		if(_session != null)
			_session.Terminating = true;
		_session?.Dispose();
		_proxy?.Dispose();
	}
}

public static class SecureProxyFactory<T> {
	/// <summary>
	///     Creates a proxy to a remote service over the given session.
	/// </summary>
	/// <param name="session">The session this proxy will use.</param>
	/// <param name="securityProvider">Used to secure the transferred data. Defaults to null.</param>
	public static T Create(IOspreySession session, SecurityProvider securityProvider = null) {
		// The transparent proxy implements T and routes every call to the real proxy's Invoke.
		return (T) CreateProxy(session, securityProvider).GetTransparentProxy();
	}

	public static ISecureProxy CreateProxy(IOspreySession session, SecurityProvider securityProvider = null) {
		// Only versions 3 and 4 are accepted; any other version throws.
		switch(((IVersionedSecureChannelServiceContract) session).ProtocolVersion) {
			case 3:
			case 4:
				return new SecureChannelJsonRealProxy<T>(session, securityProvider);
		}

		throw new Exception($"Protocol version {((IVersionedSecureChannelServiceContract) session).ProtocolVersion} not supported");
	}
}

public static class SecureStubFactory {
	public static ISecureStub Create(IOspreySession session) {
		// Mirrors the proxy factory's version check for the server-side stub.
		switch(((IVersionedSecureChannelServiceContract) session).ProtocolVersion) {
			case 3:
			case 4:
				return new SecureChannelJsonStub(session);
		}

		throw new Exception($"Protocol version {((IVersionedSecureChannelServiceContract) session).ProtocolVersion} not supported");
	}
}
}
