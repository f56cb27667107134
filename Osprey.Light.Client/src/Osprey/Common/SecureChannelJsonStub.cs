/*
 * Serves one secure-channel connection on the receiving side. Each request is optionally decrypted
 * and inflated, and its JSON method name and arguments are dispatched by reflection to the
 * session's service target. The return value and any out parameters are then serialized into a
 * reply with a 14-byte header. Invoke owns the framing, compression and encryption, Dispatch the
 * lookup, access checks and serialization, and WriteException the error reply. Encrypted calls
 * need SecurityProvider set first or AutoAuthenticate, and every call except Pong restarts the
 * one-shot inactivity timer that closes the connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common
{
	public class SecureChannelJsonStub : ISecureStub
	{
		private static IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>(true);

		/// <summary>
		/// Replies larger than this many bytes, header included, are deflated only when the target
		/// asks for compressed data.
		/// </summary>
		private const int CompressingLimit = 1024;
		           
		/// <summary>
		/// Replies above 15 MiB are deflated even when the target does not ask for compression,
		/// unless it disables compression or the result is DuoData.
		/// </summary>
		private const int MaxUncompressedSize = 15*1024*1024;
		
		private readonly IOspreySession _session;
		private readonly TimeSpan _timeout;
		private readonly CancellationTokenSource _cancellationToken;
		private readonly ICallbackTargetInfo _target;
		/// <summary>
		/// Protocol version from the session; above 2, DuoData results are written with
		/// System.Text.Json instead of _serializer.
		/// </summary>
		private readonly int _protocol;
		private SecurityProvider _securityProvider;
		/// <summary>
		/// One-shot timer; null when the target has no positive inactivity period, in which case
		/// this stub never closes the connection for inactivity.
		/// </summary>
		private Timer _inactivityTimer;
		private readonly JsonSerializer _serializer;

		public SecureChannelJsonStub( IOspreySession session )
		{
			_session = session;
			_timeout = session.Timeout;
			_cancellationToken = session.TokenSource;
			_target = session.CallbackTarget;
			// The session must also implement IVersionedSecureChannelServiceContract, or this cast
			// throws InvalidCastException.
			_protocol = ( (IVersionedSecureChannelServiceContract)session ).ProtocolVersion;
			if ( _target.InactivityTimeoutPeriod > TimeSpan.Zero )
			{
				// A period of -1 ms disables repeating, so the timer fires once unless Dispatch
				// pushes it back with Change.
				_inactivityTimer = new Timer( InactivityTimeout, null, _target.InactivityTimeoutPeriod, TimeSpan.FromMilliseconds( -1 ) );
			}

			// No type names are read or written, and members at default or null are left out of
			// replies. Unknown incoming members are ignored, and a reference loop in a result
			// fails serialization rather than being cut.
			_serializer = new JsonSerializer{
				TypeNameHandling = TypeNameHandling.None,
				Formatting = Formatting.None,
				DefaultValueHandling = DefaultValueHandling.Ignore,
				NullValueHandling = NullValueHandling.Ignore,
				ReferenceLoopHandling = ReferenceLoopHandling.Error,
				MissingMemberHandling = MissingMemberHandling.Ignore,
				TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
				SerializationBinder = new JsonSerializationBinder()
			};
		}

		public bool AutoAuthenticate { get; set; }

		/// <summary>
		/// Runs on a timer thread when no call other than Pong has arrived for a whole inactivity
		/// period. It tags the logger with the user, when one is known, and closes the connection.
		/// </summary>
		private void InactivityTimeout( object state )
		{
			if ( _target.Username != null )
			{
				_logger.Username = _target.Username;
				_logger.OspreyUser = _target.OspreyUser;
			}

			_logger.Info( OspreyCommonLogs.CommonSecureChannelStubJson_InactivityTimeoutPeriodCloseConnection, "Inactivity timeout for user {0} - closing connection", _target.Username );

			_target.CloseConnection();
		}

		/// <summary>
		/// Adapter for byte-array callers: it copies dataLength bytes into a pooled stream and runs
		/// the stream overload. It then copies the reply into a pooled buffer sized from the reply
		/// length, which the caller owns.
		/// </summary>
		[Obsolete]
		public Common.DataContracts.Framework.BufferPoolItem Invoke( byte[] data, int dataLength, bool encrypt )
		{
			BufferPoolMemoryStream result;
			using ( BufferPoolMemoryStream callStream = new BufferPoolMemoryStream() )
			{
				MemoryStream stream = new MemoryStream( data );
				callStream.CopyFrom( stream, _timeout, _cancellationToken, dataLength );

				result = Invoke( callStream, encrypt );
			}

			using ( result )
			{
				// convert back to old Json type
				BufferPoolItem resultItem = Common.DataContracts.Framework.BufferPool.GetMBBuffer( result.Length );

				MemoryStream outputstream = new MemoryStream( resultItem.Buffer );

				// Rewound so the copy starts at the reply header.
				result.Position = 0;

				result.CopyTo( outputstream, _timeout, _cancellationToken, resultItem.BufferLength );

				return resultItem;
			}
		}

		/// <summary>
		/// After any decryption, a request is a bool compression flag, an Int32 declared
		/// uncompressed size, then the JSON call, deflated when the flag is set. Failures inside
		/// Dispatch become an encoded error reply. Failures before it, in decryption, header
		/// reading or inflation, are rethrown as plain Exceptions. The call stream is disposed in
		/// every case, and the caller owns the returned stream.
		/// </summary>
		public BufferPoolMemoryStream Invoke( BufferPoolMemoryStream callStream, bool encrypt )
		{
			try
			{
				using ( callStream )
				{
					// Start of the whole request, used for the elapsed time in the reply header.
					var startTime = DateTime.Now;

					if ( Thread.CurrentThread.Name is null )
					{
						Thread.CurrentThread.Name = "Callback";
					}

					// Encrypted traffic needs a security provider or AutoAuthenticate; unencrypted
					// calls pass here and are checked per method in Dispatch.
					if ( !IsAuthenticated & encrypt )
					{
						throw new Exception( "Server gateway is not authenticated." );
					}

					if ( encrypt )
					{
						using ( ICryptoTransform decryptorTransform = _securityProvider.CreateDecryptor() )
						{
							callStream.Crypt( decryptorTransform, true );
						}
					}

					callStream.Position = 0;

					var br = new BinaryReader( callStream );

					// Read in both cases, so an uncompressed call reaches Dispatch positioned just
					// past these five header bytes.
					var compressed = br.ReadBoolean();

					var dataSize = br.ReadInt32();

					var resultStream = callStream;

					// Inflation stops with InvalidDataException as soon as the running total
					// passes the declared size. For example, a payload declaring 1000 bytes that
					// inflates to 5000 fails on the first read of up to 81920 bytes.
					if ( compressed )
					{
						using ( var decompressionStream = new DeflateStream( callStream, CompressionMode.Decompress, true ) )
						{
							resultStream = new BufferPoolMemoryStream();
							try
                            {
								var buffer = new byte[81920];
								long total = 0;
								int read;
								while ( ( read = decompressionStream.Read( buffer, 0, buffer.Length ) ) > 0 )
								{
									total += read;
									if ( total > dataSize )
										throw new InvalidDataException( "Decompressed data exceeds declared length." );
									resultStream.Write( buffer, 0, read );
								}
								resultStream.Position = 0;
							}
							catch
                            {
								resultStream.Dispose();
								throw;
                            }
						}
					}

					// Disposes whichever stream Dispatch read from: the inflated copy or the call
					// stream itself.
					using ( resultStream )
					{
						BufferPoolMemoryStream result = null;
						try
						{
							var callTime = TimeSpan.Zero;
							var isDuoData = false;
							result = Dispatch( resultStream, out callTime, out isDuoData );

							// Result.Length includes the 14 reserved header bytes. For example, a
							// 2000-byte reply is deflated only when CompressData is set, and a 16
							// MiB one also without it. Neither is deflated when DisableCompression
							// is set or the result is DuoData.
							var doCompression = !isDuoData && !_target.DisableCompression && ((result.Length > CompressingLimit && _target.CompressData) || result.Length > MaxUncompressedSize);

                            result.Position = 0;

							var bw = new BinaryWriter( result );

							bw.Write( false );             // offset for encryption flag
							bw.Write( doCompression );          // not required send data compressed

							// Position is 2 here, so this is Length minus 14, the uncompressed
							// payload size: a 1038-byte stream gives 1024. It stays the
							// uncompressed size even when the payload is deflated below.
							var dataSizeValue = (int)(result.Length - result.Position - 12);
							bw.Write( dataSizeValue );          // Data Size
							bw.Write( (int)callTime.TotalMilliseconds );         // Process Time
							var dataElapseTimePosition = result.Position;
							bw.Write( 0 );                      // Elapse time

							// Deflates everything after the header into a side stream, writes it
							// back over the payload from offset 14, then truncates the stream at
							// the compressed end.
							if ( doCompression ) // if we need to compress then do it here
							{
								var compressionStreamPosition = result.Position;
								using ( BufferPoolMemoryStream compressedStream = new BufferPoolMemoryStream() )
								{
									using ( var compressionStream = new DeflateStream( compressedStream, CompressionLevel.Fastest, true ) )
									{
										result.CopyTo( compressionStream, _timeout, _cancellationToken, -1 );
									}

                                    compressedStream.Position = 0;
                                    result.Position = compressionStreamPosition;
                                    compressedStream.CopyTo( result, _timeout, _cancellationToken, -1 );

									// for some reason, the serializer sometimes under estimates the size of the output buffer
									// despite working correctly on smaller buffers, so now we estimate the buffer size up
									// front in the serializer class (OspreyByteArrayOutputStream), so we have to shorten
									// the result stream to the correct length after the compression operation.
									result.SetLength( result.Position );
								}
							}

							// Written last so the elapsed time covers decryption, dispatch and
							// compression.
							result.Position = dataElapseTimePosition;
							bw.Write( (int)( DateTime.Now - startTime ).TotalMilliseconds );

							// Encryption also needs the target's EncryptData; an encrypted request
							// gets a plain reply when EncryptData is off.
							if ( encrypt && _target.EncryptData )
							{
								using ( ICryptoTransform encryptorTransform = _securityProvider.CreateEncryptor() )
								{
									result.Crypt( encryptorTransform, false );
								}
							}

							return result;
						}
						catch ( Exception ex )
						{
							// The reply from Dispatch is dropped because an error reply replaces
							// it.
							if ( result is not null )
							{
								result.Dispose();
							}

							// Reflection wraps exceptions thrown by the invoked method; the inner
							// one is logged and sent instead.
							if ( ex is TargetInvocationException && ex.InnerException != null )
							{
								ex = ex.InnerException;
							}

							if ( _target.Username != null )
							{
								_logger.Username = _target.Username;
								_logger.OspreyUser = _target.OspreyUser;
							}

							// Transport failures and results too large to serialize log at Info;
							// everything else logs at Warn.
							if ( ex is IOException || ex is System.Net.Sockets.SocketException || OspreyExceptionManager.IsCode<OspreyCommonExceptions>( ex, OspreyCommonExceptions.SCUnableToSerializeMessageResult ) )
							{
								_logger.Info( OspreyCommonLogs.CommonSecureChannelStubJson_LogAnErrorOccurredWhileExecFunc, "An error occurred while executing function: {0}", ex );
							}
							else
							{
								_logger.Warn( OspreyCommonLogs.CommonSecureChannelStubJson_LogAnErrorOccurredWhileExecFunc, "An error occurred while executing function", ex );
							}

							var errorStream = new BufferPoolMemoryStream();

							var bw = new BinaryWriter( errorStream );

							// Error replies start with true where a successful reply starts with
							// false. Then come int.MaxValue and the exception chain.
							bw.Write( true );
							bw.Write( int.MaxValue );         // (was Process result status)
							WriteException( bw, ex );
							bw.Write( false );             // Trace
							if ( encrypt && _target.EncryptData )
							{
								using ( ICryptoTransform encryptorTransform = _securityProvider.CreateEncryptor() )
								{
									errorStream.Crypt( encryptorTransform, false );
								}
							}

							return errorStream;
						}
					}
				}
			}
			catch ( TargetInvocationException fx )
			{
				// Only the message is passed on; the exception type, inner exceptions and stack
				// are not.
				throw new Exception( fx.InnerException.Message );
			}
			catch ( Exception ex )
			{
				throw new Exception( ex.Message );
			}
		}

		/// <summary>
		/// Recurses before writing, so the chain goes out innermost first. Each record is a true
		/// marker and the message text. It ends with either the error namespace, code, parameter
		/// count and parameters, or -1 when the exception carries no such data.
		/// </summary>
		private void WriteException( BinaryWriter bw, Exception ex, bool first = true )
		{
			if ( ex.InnerException is not null )
			{
				WriteException( bw, ex.InnerException, false );
			}

			bw.Write( true );

			if ( first )
			{
				// remove the exception type from the message, if we re-throw the
				// exception in the final client, the message will be repeated, so
				// we remove it here, to simplify reading the message.
				// eg. 
				//      Osprey.Common.DataContracts.TimedOutException: Session timed out
				// becomes :
				//      Session timed out
				var messageParts = ex.ToString().Split( new[] { ':' }, 2 );
				// For the outermost exception, the text is the rest of ex.ToString() after the
				// first colon, so it also holds inner exception text and the stack trace. With no
				// colon, the whole string is written.
				if ( messageParts.Length > 1 )
				{
					bw.Write( messageParts[ 1 ].TrimStart() );
				}
				else
				{
					bw.Write( messageParts[ 0 ].TrimStart() );
				}
			}
			else
			{
				bw.Write( ex.Message );
			}

			// All three keys must be present. Parameters are then read from ex.Data under the
			// integer keys 0 to NumPar-1, and null values are sent as empty strings. The casts
			// throw when the stored values are not boxed ints.
			if ( ex.Data.Contains( "NS" ) && ex.Data.Contains( "Code" ) && ex.Data.Contains( "NumPar" ) )
			{
				bw.Write( (int)ex.Data[ "NS" ] );
				bw.Write( (int)ex.Data[ "Code" ] );
				var numPar = (int)ex.Data[ "NumPar" ];
				bw.Write( numPar );
				for ( var i = 0; i < numPar; i++ )
				{
					if ( ex.Data[ i ] is null )
					{
						bw.Write( string.Empty );
					}
					else
					{
						bw.Write( ex.Data[ i ].ToString() );
					}
				}
			}
			else
			{
				bw.Write( -1 );
			}
		}

		/// <summary>
		/// Reads the method name and then one JSON value per declared parameter, in order, from the
		/// current position; out parameters also consume a value. Returns a new stream that begins
		/// with 14 reserved header bytes followed by the serialized result.
		/// </summary>
		private BufferPoolMemoryStream Dispatch( BufferPoolMemoryStream callInfoStream, out TimeSpan callTime, out bool isDuoDataResult )
		{
			object[] callInfo;
			string methodName;
			MethodInfo method;
			using ( var streamReader = new StreamReader( callInfoStream, Encoding.UTF8, true, 20480, true ) )
			using ( var reader = new JsonTextReader( streamReader ) { SupportMultipleContent = true } )
			{
				reader.Read();

				// The lookup below sees only public methods of the target's runtime type.
				// SingleOrDefault throws InvalidOperationException when the name is overloaded,
				// which ends in an error reply like any other failure.
				methodName = _serializer.Deserialize<string>( reader );

				// Get active method matching name
				method = _target.ServiceTarget.GetType().GetMethods().SingleOrDefault( m => m.Name == methodName );

				if ( method is null )
				{
					throw OspreyExceptionManager.CreateException<NotSupportedException, OspreyCommonExceptions>( OspreyCommonExceptions.SCMethodNotSupported, "Method '{0}' not supported", methodName );
				}

				// Before authentication, only names in AllowedNonAuthenticatedMethods may run; the
				// user access check below applies in both states.
				if ( !IsAuthenticated && !_target.AllowedNonAuthenticatedMethods.Contains( methodName ) )
				{
					throw new Exception( "Client not non-authenticated on " + methodName );
				}

				if ( !_target.UserMayAccessMethod( methodName ) )
				{
					throw OspreyExceptionManager.CreateException<OspreyCommonExceptions>( OspreyCommonExceptions.SCNotAuthorised, "User {0} not authorised to access method {1}", _target.Username, methodName );
				}

				var methodParameterTypes = method.GetParameters().Select( x => x.ParameterType ).ToArray();

				callInfo = new object[ methodParameterTypes.Length ];

				for ( var i = 0; i < callInfo.Length; i++ )
				{
					var t = methodParameterTypes[ i ];
					reader.Read();
					callInfo[ i ] = _serializer.Deserialize( reader, t );
				}
			}

			var methodParameters = method.GetParameters();

			// Taken from the declared return type, so a method declared to return DuoData is never
			// compressed by Invoke.
			isDuoDataResult = method.ReturnType == typeof(DuoData);

			var indecesOutParams = new List<int>();

			for ( var i = 0; i < methodParameters.Length; i++ )
			{
				if ( methodParameters[ i ].IsOut )
				{
					indecesOutParams.Add( i );
				}
			}

			var startTime = DateTime.Now;

			// MethodInfo.Invoke writes out and ref values back into callInfo, which is where
			// parametersOut collects them from.
			var result = method.Invoke( _target.ServiceTarget, callInfo );

			// Covers only the target method, not deserialization or serialization.
			callTime = DateTime.Now - startTime;

			// Pong calls do not count as activity, so a connection that only answers pings still
			// times out.
			if ( _inactivityTimer != null && method.Name != "Pong" )
			{
				_inactivityTimer.Change( _target.InactivityTimeoutPeriod, TimeSpan.FromMilliseconds( -1 ) );
			}

			var parametersOut = new object[ indecesOutParams.Count ];
			var i2 = 0;
			foreach ( var index in indecesOutParams )
			{
				parametersOut[ i2++ ] = callInfo[ index ];
			}

			var resultStream = new BufferPoolMemoryStream();

			try
			{
				try
				{
					// if an exception occurs, we have to make sure the result stream, which will not get used
					// gets closed otherwise the compression thread hangs around
					// result stream disposal becomes the responsibility of the
					// calling method

					resultStream.SetLength( 14 );
					// The first 14 bytes are left for the header that Invoke writes later.
					resultStream.Position = 14;
					// DuoData on newer protocols is written as a single System.Text.Json document,
					// with no trailing newline and no out parameters.
					if ( ( _protocol > 2 ) && result is DuoData duoData )
					{
						System.Text.Json.JsonSerializer.Serialize(resultStream, duoData, new System.Text.Json.JsonSerializerOptions
						{
							IncludeFields = true,
							NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
							Converters = { DateTimeJsonConverter.Instance, HarmonicsDataTransferConverter.Instance }
						} );
					}
					else
					{
						// Otherwise the result and each out value are written as separate JSON
						// documents, one per line, in parameter order.
						using ( var streamWriter = new StreamWriter( resultStream, Encoding.UTF8, 20480, true ) )
						using ( var writer = new JsonTextWriter( streamWriter ) )
						{
							_serializer.Serialize( writer, result );
							streamWriter.WriteLine();

							foreach ( var paramOut in parametersOut )
							{
								_serializer.Serialize( writer, paramOut );
								streamWriter.WriteLine();
							}
						}
					}
				}
				catch ( NotSupportedException nsex )
				{
					resultStream?.Dispose();
					throw OspreyExceptionManager.CreateException<OspreyCommonExceptions>( OspreyCommonExceptions.SCUnableToSerializeMessageResult, nsex, "Could not serialize return result, the chunk size > {0}", Constants.BigResultBufferSize );
				}
				catch ( Exception cex )
				{
					resultStream?.Dispose();
					if ( cex.Message.Contains( "Buffer exceeds maximum memory" ) )
					{
						throw OspreyExceptionManager.CreateException<OspreyCommonExceptions>( OspreyCommonExceptions.SCUnableToSerializeMessageResult, cex, "Could not serialize return result, the chunk size > {0}", Constants.BigResultBufferSize );
					}
					throw OspreyExceptionManager.CreateException<OspreyCommonExceptions>( OspreyCommonExceptions.SCErrorWhileSerializingResult, "An error occurred while serializing the result", cex );
				}
			}
			finally
			{
				// The result and out values are disposed after serialization, whether it succeeded
				// or not.
				if ( result is IDisposable d )
				{
					d.Dispose();
				}

				foreach ( var paramOut in parametersOut )
				{
					if ( paramOut is IDisposable d2 )
					{
						d2.Dispose();
					}
				}
			}

			return resultStream;
		}

		/// <summary>
		/// Write-only and settable once; a second assignment throws, and setting it makes the stub
		/// authenticated.
		/// </summary>
		public SecurityProvider SecurityProvider
		{
			set
			{
				if ( _securityProvider is not null )
				{
					throw new Exception( "Server gateway is already authenticated." );
				}
				_securityProvider = value;
			}
		}
		/// <summary>
		/// AutoAuthenticate lets calls pass both authentication checks without a security provider.
		/// </summary>
		private bool IsAuthenticated => _securityProvider is not null || AutoAuthenticate;

		#region IDisposable Support

		public void Dispose()
		{
			_inactivityTimer?.Dispose();
			_securityProvider?.Dispose();
		}
		#endregion
	}
}
