/*
 * Executes remote calls against a server-side target. Each request buffer may be decrypted, then
 * LZ4-decompressed, then deserialized into a method name and argument array. The call is checked
 * against authentication and per-user access and invoked by reflection on the target's service
 * object. The result and out values are serialized into a pooled buffer behind a 14-byte header,
 * which Invoke then fills in, compresses and encrypts as the target's flags require. Failures
 * while reading the request are rethrown, while failures during dispatch become an exception
 * response. A one-shot inactivity timer closes the target's connection unless dispatched calls
 * keep restarting it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Reflection;
using Osprey.Common.Framework;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common
{
	public class SecureChannelStub : ISecureStub, ISecureChannelServiceContract, IDisposable
	{
		/// <summary>
		/// Responses larger than this many bytes are compressed when the target's CompressData flag
		/// is on.
		/// </summary>
		private const int CompressingLimit = 1024;

		/// <summary>
		/// 15,728,640 bytes (15 × 1024 × 1024); a response above this is compressed even with
		/// CompressData off, unless DisableCompression is set.
		/// </summary>
		private const int MaxUncompressedSize = 15728640;

		private readonly ICallbackTargetInfo _target;

		private readonly TimeSpan _timeout;

		private readonly CancellationTokenSource _cancellationToken;

		private readonly System.Threading.Timer _inactivityTimer;

		/// <summary>
		/// Static and shared by every stub, so each log site first copies the current target's user
		/// identity onto it.
		/// </summary>
		private static IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();

		private IFormatter _serializer;

		private SecurityProvider _securityProvider;
		private LZ4Sharp.ILZ4Compressor _compressor;
		private LZ4Sharp.ILZ4Decompressor _decompressor;

		public bool AutoAuthenticate { get; set; }

		public SecurityProvider SecurityProvider
		{
			set
			{
				// Can be set only once; a stub built with autoAuthenticate already holds a
				// provider, so assigning one then throws.
				if (_securityProvider != null)
					throw new Exception(string.Format("Server gateway is already authenticated."));

				_securityProvider = value;
			}
		}

		private bool IsAuthenticated
		{
			get
			{
				return _securityProvider != null || AutoAuthenticate;
			}
		}

		public SecureChannelStub(ICallbackTargetInfo target, TimeSpan timeout, CancellationTokenSource token, bool autoAuthenticate = false)
		{
			_timeout = timeout;
			_cancellationToken = token;
			_serializer = new BinaryFormatter { Binder = new AllowedTypesBinder() };
			_compressor = LZ4Sharp.LZ4CompressorFactory.CreateNew();
			_decompressor = LZ4Sharp.LZ4DecompressorFactory.CreateNew();
			_target = target;

			if (autoAuthenticate)
			{
				// This default provider carries no session key; it only makes IsAuthenticated
				// true.
				_securityProvider = new SecurityProvider();
			}
			// No timer is created for a zero or negative period, so such a connection never closes
			// for inactivity.
			if (_target.InactivityTimeoutPeriod > TimeSpan.Zero)
			{
				// An infinite period makes the timer fire once, unless Dispatch pushes its due
				// time forward.
				_inactivityTimer = new System.Threading.Timer(InactivityTimeout, null, _target.InactivityTimeoutPeriod, Timeout.InfiniteTimeSpan);
			}
		}

		private void InactivityTimeout(object state)
		{
			if (_target.Username != null)
			{
				_logger.Username = _target.Username;
				_logger.OspreyUser = _target.OspreyUser;
			}
			_logger.Info(OspreyCommonLogs.InactivityTimeoutClosingConnection, "Inactivity timeout for user {0} - closing connection", _target.Username);
			_target.CloseConnection();
		}

		public BufferPoolItem Invoke(byte[] data, int dataLength, bool encrypt)
		{
			try
			{
				DateTime time = DateTime.Now;

				// A thread name can be assigned only once, so a thread that already has a name
				// keeps it.
				if (Thread.CurrentThread.Name == null)
					Thread.CurrentThread.Name = "Callback";

				// Unencrypted calls pass even before authentication; Dispatch then limits them to
				// AllowedNonAuthenticatedMethods.
				if (IsAuthenticated || !encrypt)
				{
					using (BufferPoolItem bufferPoolOutputItem = BufferPool.GetMBBuffer(dataLength + 100))
					{
						// This big buffer first holds the decompressed request and later the
						// response, which can be returned to the caller, so it is disposed here
						// only on failure.
						BufferPoolItem bufferPoolItemDecompressed = BufferPool.GetMBBuffer(Constants.BigResultBufferSize);
						MemoryStream inputMemoryStream;
						try
						{
							byte[] buffer;
							int bufferLength;

							// Decrypt buffer
							if (encrypt)
							{
								bufferPoolOutputItem.BufferLength = _securityProvider.Decrypt(data, 0, dataLength, bufferPoolOutputItem.Buffer, 0);
								buffer = bufferPoolOutputItem.Buffer;
								bufferLength = bufferPoolOutputItem.BufferLength;
							}
							else
							{
								buffer = data;
								bufferLength = dataLength;
							}

							inputMemoryStream = new MemoryStream(buffer);
							BinaryReader br = new BinaryReader(inputMemoryStream);

							// Decompress
							bool isCompressed = br.ReadBoolean();
							// The int after the compression flag is read and ignored.
							br.ReadInt32();
							// Without compression the stream stays just past the 5-byte header, so
							// deserialization starts there; with compression a fresh stream over
							// the decompressed buffer starts at 0.
							if (isCompressed)
							{
								int uncompressedLength = bufferLength - (int)inputMemoryStream.Position;
								_decompressor.Decompress(buffer, (int)inputMemoryStream.Position, bufferPoolItemDecompressed.Buffer, 0, uncompressedLength);
								inputMemoryStream = new MemoryStream(bufferPoolItemDecompressed.Buffer);
							}
						}
						catch
						{
							bufferPoolItemDecompressed.Dispose();
							throw;
						}

						try
						{
							BufferPoolItem outputBuffer = bufferPoolItemDecompressed;
							// Dispatch finishes reading the request from this buffer before it
							// writes the response into the same buffer.
							MemoryStream tempMemoryStream = Dispatch(inputMemoryStream, outputBuffer, out TimeSpan callTime);
							try
							{
								// Example: a 2,000-byte response is compressed when CompressData
								// is on; with it off, only a response above MaxUncompressedSize
								// is; DisableCompression overrides both.
								bool compressData = !_target.DisableCompression && ((outputBuffer.BufferLength > CompressingLimit && _target.CompressData) || outputBuffer.BufferLength > MaxUncompressedSize);

								// Rewinds to overwrite the placeholder header Dispatch wrote: two
								// bools and three ints, 14 bytes.
								tempMemoryStream.Position = 0;
								BinaryWriter bw = new BinaryWriter(tempMemoryStream);
								bw.Write(false);                                             // hasException
								bw.Write(compressData);                                      // isCompressed
								// Position is 2 here, so this is BufferLength minus the 14-byte
								// header; e.g. BufferLength 2,014 gives 2,000.
								int unCompressedLength = (int)(outputBuffer.BufferLength - tempMemoryStream.Position - 12);
								bw.Write(unCompressedLength);                                // result buffer length (after call time)
								bw.Write((int)callTime.TotalMilliseconds);                   // call time (before compression)

								// Offset 10 is the execution-time slot, filled in last so the time
								// also covers compression.
								long uncompressedLengthPosition = tempMemoryStream.Position; 
								bw.Write(0);                                                 // placeholder for computing called execution time (black box)

								// Compress
								if (compressData)
								{
									using (BufferPoolItem bufferPoolItemCompressed = BufferPool.GetMBBuffer(unCompressedLength * 1.004))
									{
										// Compresses from offset 14 and writes the result back
										// over the payload at that offset, so the header stays and
										// BufferLength becomes 14 plus the compressed size.
										int compressedLength = _compressor.Compress(outputBuffer.Buffer, (int)tempMemoryStream.Position, unCompressedLength, bufferPoolItemCompressed.Buffer, 0);
										tempMemoryStream.Write(bufferPoolItemCompressed.Buffer, 0, compressedLength);
										outputBuffer.BufferLength = (int)tempMemoryStream.Position;
									}
								}

								// Write execution time (black box)
								tempMemoryStream.Position = uncompressedLengthPosition;
								bw.Write((int)(DateTime.Now - time).TotalMilliseconds);

								// Encrypt
								BufferPoolItem res = null;
								// An encrypted request gets an encrypted response only when the
								// target's EncryptData flag is on.
								if (encrypt && _target.EncryptData)
								{
									try
									{
										res = BufferPool.GetMBBuffer(outputBuffer.BufferLength + 100);
										res.BufferLength = _securityProvider.Encrypt(outputBuffer.Buffer, 0, outputBuffer.BufferLength, res.Buffer, 0);
									}
									catch
									{
										if (res != null) res.Dispose();
										throw;
									}
								}
								else
								{
									res = outputBuffer;
									// Nulling hands the buffer to the caller and keeps the finally
									// block from disposing it.
									outputBuffer = null;
								}

								return res;
							}
							finally
							{
								if (outputBuffer != null)
									outputBuffer.Dispose();
							}
						}
						catch (Exception ex)
						{
							// Reflection wraps the target's own exception; the inner one is what
							// gets logged and sent back.
							if (ex is TargetInvocationException && ex.InnerException != null)
								ex = ex.InnerException;

							if (_target.Username != null)
							{
								_logger.Username = _target.Username;
								_logger.OspreyUser = _target.OspreyUser;
							}

							// Socket and I/O failures are logged at Info, all others at Warn.
							if (ex is IOException || ex is System.Net.Sockets.SocketException)
							{
								_logger.Info(OspreyCommonLogs.ErrorWhileExecutingFunction, "An error occurred while executing function.", ex);
							}
							else
							{
								_logger.Warn(OspreyCommonLogs.ErrorWhileExecutingFunction, "An error occurred while executing function.", ex);
							}

							// The exception response reuses the big buffer: a true flag,
							// int.MaxValue in place of timings, the chain from WriteException,
							// then a false flag.
							BufferPoolItem outputBuffer = bufferPoolItemDecompressed;
							if (encrypt && _target.EncryptData)
							{
								using (BufferPoolItem bufferPoolExceptionBufferItem = BufferPool.GetMBBuffer(1))
								{
									inputMemoryStream = new MemoryStream(bufferPoolExceptionBufferItem.Buffer);
									BinaryWriter bw = new BinaryWriter(inputMemoryStream);
									bw.Write(true);         // hasException
									bw.Write(int.MaxValue); // no time needed here
									WriteException(bw, ex);
									bw.Write(false);        // API_VERSION_REVISION_NUMBER

									outputBuffer.BufferLength = _securityProvider.Encrypt(bufferPoolExceptionBufferItem.Buffer, 0, (int)inputMemoryStream.Position, outputBuffer.Buffer, 0);

									return outputBuffer;
								}
							}

							inputMemoryStream = new MemoryStream(outputBuffer.Buffer);
							BinaryWriter bw1 = new BinaryWriter(inputMemoryStream);
							bw1.Write(true);        // hasException
							bw1.Write(int.MaxValue); // no time needed here
							WriteException(bw1, ex);
							bw1.Write(false);       // API_VERSION_REVISION_NUMBER

							outputBuffer.BufferLength = (int)inputMemoryStream.Position;

							return outputBuffer;
						}
					}
				}
				else
				{
					throw new Exception("Server gateway is not authenticated.");
				}
			}
			catch (TargetInvocationException tiex)
			{
				// Every failure leaving Invoke, including the unauthenticated case, is rethrown as
				// a plain Exception with only the message, or the inner message for a
				// TargetInvocationException.
				throw new Exception(tiex.InnerException.Message);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Recursion reaches the deepest InnerException before writing, so the chain is written
		/// innermost first and the outermost exception last; each entry is a true flag, its text,
		/// then either the code block or -1.
		/// </summary>
		private void WriteException(BinaryWriter bw, Exception ex, bool first = true)
		{
			if (ex.InnerException != null)
				WriteException(bw, ex.InnerException, false);

			bw.Write(true); //hasExMessage

			if (first)
			{
				// Only the outermost exception uses ToString with everything up to the first colon
				// dropped; e.g. "System.Exception: Boom" plus stack lines becomes "Boom" plus
				// stack lines, and text without a colon stays whole.
				string[] parts = ex.ToString().Split(new char[] { ':' }, 2);
				if (parts.Length > 1)
					bw.Write(parts[1].TrimStart());
				else
					bw.Write(parts[0].TrimStart());
			}
			else
				bw.Write(ex.Message);

			// Codes are written only when all three keys exist; the parameters are looked up under
			// integer keys 0 to NumPar-1, and a null one is written as an empty string.
			if (ex.Data.Contains("NS") && ex.Data.Contains("Code") && ex.Data.Contains("NumPar"))
			{
				bw.Write((int)ex.Data["NS"]); //Namespace
				bw.Write((int)ex.Data["Code"]); //Exception code
				int numPar = (int)ex.Data["NumPar"];
				bw.Write(numPar); //Parameter count (OspreyException)
				for (int i = 0; i < numPar; i++)
					if (ex.Data[i] == null)
						bw.Write(string.Empty);
					else
						bw.Write(ex.Data[i].ToString());
			}
			else
				bw.Write(-1); //Namespace
		}

		/// <summary>
		/// Leaves BufferLength and the returned stream's position at the end of the serialized
		/// result; callTime covers only the reflected call.
		/// </summary>
		private MemoryStream Dispatch(MemoryStream callInfoStream, BufferPoolItem callResultBufferItem, out TimeSpan callTime)
		{
			object[] mref = (object[])_serializer.Deserialize(callInfoStream);
			string methodName = (string)mref[0];
			object[] args = (object[])mref[1];

			// Unauthenticated callers reach only listed methods, while the per-user access check
			// below applies to every call.
			if (!IsAuthenticated && !_target.AllowedNonAuthenticatedMethods.Contains(methodName))
			{
				throw new Exception("Client not non-authenticated on " + methodName);
			}

			if (!_target.UserMayAccessMethod(methodName))
			{
				throw OspreyExceptionManager.CreateException(OspreyCommonExceptions.UserNotAuthorised,
															 "User {0} not authorised to access method {1}", _target.Username, methodName);
			}

			// Matches public methods by name alone; an overloaded name makes SingleOrDefault
			// throw, and an unknown one ends in MethodNotSupported.
			MethodInfo mi = _target.ServiceTarget.GetType().GetMethods().SingleOrDefault(m => m.Name == methodName);

			if (mi != null)
			{
				ParameterInfo[] pis = mi.GetParameters();
				List<int> outPar = new List<int>();
				for (int i = 0; i < pis.Length; i++)
					if (pis[i].IsOut)
						outPar.Add(i);

				DateTime start = DateTime.Now;
				var res = mi.Invoke(_target.ServiceTarget, args);
				callTime = DateTime.Now - start;
				// Only a call that returns restarts the timer, so a throwing call or a Pong call
				// does not count as activity.
				if (_inactivityTimer != null && methodName != "Pong")
				{
					_inactivityTimer.Change(_target.InactivityTimeoutPeriod, Timeout.InfiniteTimeSpan);
				}

				// Out values in parameter order; e.g. out parameters at positions 1 and 3 give
				// {args[1], args[3]}.
				object[] newArgs = new object[outPar.Count];
				int j = 0;
				foreach (int i in outPar)
					newArgs[j++] = args[i];

				var returnStream = new MemoryStream(callResultBufferItem.Buffer);
				BinaryWriter bw = new BinaryWriter(returnStream);
				// 14 bytes of placeholders that Invoke overwrites, so the serialized payload
				// starts at offset 14.
				bw.Write(false);        // hasException
				bw.Write(false);        // isCompressed
				bw.Write(0);		    // result buffer length (after call time)
				bw.Write(0);            // call time (before compression nor execution time)
				bw.Write(0);            // placeholder for execution time (black box)

				try
				{
					// The stream wraps a fixed buffer and cannot grow, so a result that overflows
					// it throws NotSupportedException, which is reported as ChunkSizeTooBig.
					_serializer.Serialize(returnStream, new object[] { res, newArgs });
				}
				catch (NotSupportedException)
				{
					throw OspreyExceptionManager.CreateException(OspreyCommonExceptions.ChunkSizeTooBig,
						"Could not serialize return result, the chunk size > {0}", Constants.BigResultBufferSize);
				}

				callResultBufferItem.BufferLength = (int)returnStream.Position;

				// The result and out values are disposed once they are serialized.
				if (res is IDisposable)
					(res as IDisposable).Dispose();
				
				foreach (object o in newArgs)
					if (o is IDisposable)
						(o as IDisposable).Dispose();

				return returnStream;
			}

			throw OspreyExceptionManager.CreateException<NotSupportedException, OspreyCommonExceptions>(OspreyCommonExceptions.MethodNotSupported, "Method '{0}' not supported on this instrument", methodName);
		}

		public void Dispose()
		{
			_inactivityTimer?.Dispose();
		}

		/// <summary>
		/// Copies the request into a pooled buffer, runs the byte-level Invoke and copies the
		/// response into a new stream that the caller must dispose.
		/// </summary>
		public BufferPoolMemoryStream Invoke(BufferPoolMemoryStream stream, bool encrypt)
		{
			BufferPoolItem bufferPoolOutputItem;
			using (BufferPoolItem bufferPoolInputItem = BufferPool.GetMBBuffer(stream.Length))
			{
				MemoryStream mem = new MemoryStream(bufferPoolInputItem.Buffer);
				stream.CopyTo(mem, _timeout, _cancellationToken);

				bufferPoolOutputItem = Invoke(bufferPoolInputItem.Buffer, (int)stream.Length, encrypt);
			}

			using (bufferPoolOutputItem)
			{
				BufferPoolMemoryStream bufferPoolMemoryStream = new BufferPoolMemoryStream();
				MemoryStream mem2 = new MemoryStream(bufferPoolOutputItem.Buffer);
				try
				{
					// Copies only BufferLength bytes, not the whole pooled buffer.
					bufferPoolMemoryStream.CopyFrom(mem2, _timeout, _cancellationToken, bufferPoolOutputItem.BufferLength);
				}
				catch
				{
					bufferPoolMemoryStream.Dispose();
					throw;
				}

				return bufferPoolMemoryStream;
			}
		}
	}
}
