/*
 * Runs one duplex remote-call session over two TCP sockets. The send socket carries outgoing calls
 * made through Invoke: a length-prefixed request goes out and a length-prefixed reply is read back
 * while holding a lock on that socket. The receive socket carries incoming calls.
 * StartReceiveCallHandling and ReceiveCall read them one at a time, pass each to the secure stub
 * and write the stub's result back. A listener builds a session around an accepted socket and
 * completes it with InitiateListenerSession, while a client builds both sockets in ConnectToHost.
 * Every failure path ends in Dispose, which runs its teardown once, sets Terminating, raises
 * Disposing and nulls both sockets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.Framework.Remote
{
	public class OspreyRemoteSession : IOspreySession, ISecureChannelServiceContract, IVersionedSecureChannelServiceContract
	{
        /// <summary>
        /// Listener-side construction: only the incoming-call socket exists yet, so Invoke cannot
        /// be used until InitiateListenerSession supplies the send socket. The token source is
        /// passed to every timed read and write and is checked in ReceiveCall.
        /// </summary>
        internal OspreyRemoteSession(Socket receiveClient, Guid sessionKey, TimeSpan timeout, CancellationTokenSource tokenSource)
        {
	        _receiveSocket = receiveClient;
	        TokenSource = tokenSource;
	        CreateTime = DateTime.Now;
	        Timeout = timeout;
	        SessionKey = sessionKey;
        }

        /// <summary>
        /// Every log call in this class goes through _logger?, so clearing it silences them all.
        /// </summary>
        public void DisableLogging()
        {
            _logger = null;
        }

        /// <summary>
        /// Completes a listener session once the peer's second connection arrives; both sockets get
        /// the session Timeout in both directions.
        /// </summary>
        public void InitiateListenerSession(Socket sendClient, ICallbackTargetInfo callbackTarget, int protocol, bool disableDisposeLogging = false)
		{
            _sendSocket = sendClient;
            // The timeout is converted to whole milliseconds, so 30 s gives 30000; a zero TimeSpan
            // gives 0, which sockets treat as no timeout.
            _receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)Timeout.TotalMilliseconds);
            _receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)Timeout.TotalMilliseconds);
			_sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)Timeout.TotalMilliseconds);
		    _sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)Timeout.TotalMilliseconds);
            _disableDisposeErrorLog = disableDisposeLogging;
	        // CreateTime is reset here, so the session's age counts from when it became usable
	        // rather than from construction.
	        CreateTime = DateTime.Now;
	        Initialized = true;

            // With no callback target, no stub is built and no receive loop starts, so the session
            // only serves outgoing Invoke calls.
            if (callbackTarget != null)
            {
                _callbackTarget = callbackTarget;
                _secureChannelStub = SecureStubFactory.Create(this);
                StartReceiveCallHandling();
            }
        }

		/// <summary>
		/// This overload leaves socket options alone and assumes _receiveSocket is already set,
		/// because StartReceiveCallHandling reads from it at once.
		/// </summary>
		public void InitiateListenerSession(ICallbackTargetInfo callbackTarget, SecurityProvider securityProvider, int protocol, bool autoAuthenticate = false)
		{
			_callbackTarget = callbackTarget;
            _secureChannelStub = SecureStubFactory.Create(this);
            _secureChannelStub.SecurityProvider = securityProvider;
		    _secureChannelStub.AutoAuthenticate = autoAuthenticate;
            // Auto-authenticating sessions also stop ReceiveCall from logging errors when the peer
            // closes the connection.
            if (autoAuthenticate)
            {
                _disableDisposeErrorLog = true;
            }
            StartReceiveCallHandling();
		}

		/// <summary>
		/// IOspreySession's form: the session's negotiated ProtocolVersion is used.
		/// </summary>
		public void InitiateListenerSession(ICallbackTargetInfo callbackTarget, SecurityProvider securityProvider, bool autoAuthenticate = false)
		{
			InitiateListenerSession(callbackTarget, securityProvider, ProtocolVersion, autoAuthenticate);
		}

	    /// <summary>
	    /// Client-side handshake: the first socket connects to receivePort and receives the 16-byte
	    /// session key. The optional second socket connects to sendPort, sends the key back and
	    /// settles the protocol version.
	    /// </summary>
	    public void ConnectToHost(string host, int receivePort, int sendPort)
	    {
            try
            {
                // _sendSocket is the socket this side uses to make outgoing calls, even though it
                // connects to the host's receive port.
                _sendSocket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                _sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)Timeout.TotalMilliseconds);
                _sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)Timeout.TotalMilliseconds);
                _sendSocket.Connect(host, receivePort);

                using (var sendStream = new NetworkStream(_sendSocket))
                {
                    // Reads are looped because one Read may return fewer bytes than asked for; a
                    // zero-byte read means the peer closed before sending the full key.
                    var sessionKeyBa = new byte[16];
                    int br = 0;
                    while (br < sessionKeyBa.Length)
                    {
                        int read = sendStream.Read(sessionKeyBa, br, sessionKeyBa.Length - br, Timeout, TokenSource);
                        if (read == 0)
                        {
                            throw new Exception("Unable to read from stream");
                        }
                        br += read;
                    }

                    // ProtocolVersion still holds its prior value here (3 unless set earlier), so
                    // the key bytes are inverted bitwise for versions above 1: 0x0F becomes 0xF0,
                    // and applying it twice restores the original.
                    if (ProtocolVersion > 1)
                    {
                        for (int idx = 0; idx < sessionKeyBa.Length; idx++)
                        {
                            sessionKeyBa[idx] = (byte) ~sessionKeyBa[idx];
                        }
                    }

                    var sessionKey = new Guid(sessionKeyBa);

                    // A sendPort of zero or less skips the second connection, leaving
                    // _receiveSocket null, so the session can only send calls.
                    if (sendPort > 0)
                    {
                        _receiveSocket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                        _receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout,
                            (int) Timeout.TotalMilliseconds);
                        _receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 
                            (int)Timeout.TotalMilliseconds);
                        _receiveSocket.Connect(host, sendPort);

                        using (var receiveStream = new NetworkStream(_receiveSocket))
                        {
                            // The possibly inverted key bytes are written back on the new
                            // connection, after which the peer answers with a single protocol
                            // byte.
                            receiveStream.Write(sessionKeyBa, 0, sessionKeyBa.Length, Timeout, TokenSource);

                            var protocol = receiveStream.ReadByte();
                            // The offered version is capped at 3: an offer of 5 gives 3 and is
                            // echoed back, while an offer of 1 gives 1 and nothing is echoed.
                            ProtocolVersion = Math.Min(protocol, 3);
                            if (ProtocolVersion > 1)
                            {
                                receiveStream.WriteByte((byte)ProtocolVersion);
                            }

                            if (ProtocolVersion == 0)
                            {
                                throw new Exception("Connection attempt received unexpected result");
                            }

                            _logger?.Debug(OspreyCommonLogs.ConnectedToHost, "Connected to host {0} using protocol {1} (requested protocol was {2})", host, ProtocolVersion, protocol);
                        }
                    }
                    else
                    {
                        _logger?.Debug(OspreyCommonLogs.ConnectedToHost, "Connected to host {0} for sending only, using protocol {1}", host, ProtocolVersion);
                    }

                    // Initialized is set only after every handshake step has succeeded.
                    Initialized = true;
                }
            }
            catch (Exception)
            {
                // Dispose closes whichever sockets were already opened before the exception is
                // passed on.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// The receive socket is optional here because ConnectToHost leaves it null when sendPort
        /// is zero or less.
        /// </summary>
        public void SetReceiveTimeout(TimeSpan timeout)
        {
			// allow handling of async responses from comms system
			_sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)timeout.TotalMilliseconds);
	        if (_receiveSocket != null)
	        {
				_receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, (int)timeout.TotalMilliseconds);
			}
        }

	    public void SetSendTimeout(TimeSpan timeout)
	    {
			// allow handling of async responses from comms system
			_sendSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)timeout.TotalMilliseconds);
		    if (_receiveSocket != null)
		    {
			    _receiveSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, (int)timeout.TotalMilliseconds);
			}
	    }



		/// <summary>
		/// Needs the stub that InitiateListenerSession creates, so it can only follow that call.
		/// </summary>
		public void SetSecurityProvider(SecurityProvider securityProvider)
		{
			_secureChannelStub.SecurityProvider = securityProvider;
		}

		/// <summary>
		/// Sends one call from a stream and returns the reply as a new stream that the caller owns
		/// and must dispose.
		/// </summary>
		public BufferPoolMemoryStream Invoke(BufferPoolMemoryStream invokeStream, bool encrypt)
		{
			EndPoint endPoint = null;
			try
			{
				// Calls are serialised by locking the socket object, so request and reply pairs
				// never interleave on the wire. The 100 ms TryEnter loop re-reads _sendSocket on
				// every pass, so a waiter that sees Dispose null the field throws instead of
				// waiting forever.
				var sendSocket = _sendSocket;
				if (sendSocket == null)
				{
					throw new BufferPoolInvokeException("Cannot invoke method, connection disposed");
				}

				endPoint = sendSocket?.RemoteEndPoint;
				while (!Monitor.TryEnter(sendSocket, 100))
				{
					sendSocket = _sendSocket;
					if (sendSocket == null)
					{
						throw new BufferPoolInvokeException("Cannot invoke method, connection disposed");
					}
				}

				try
				{
					// Request frame: the payload length as a 4-byte int, one flag byte (1 =
					// encrypt), then the payload. For a 200-byte encrypted call that is C8 00 00
					// 00 01 followed by the 200 bytes.
					using (var sendStream = new NetworkStream(sendSocket))
					{
						var bw = new BinaryWriter(sendStream);
						bw.Write((int)invokeStream.Length);
						sendStream.WriteByte((byte)(encrypt ? 1 : 0));
						invokeStream.CopyTo(sendStream, Timeout, TokenSource);

						int lengthToRead;
						// The reply header is only the 4-byte length with no flag byte, and it is
						// read in a loop to cope with partial reads.
						using (var lengthItem = BufferPool.GetBuffer(sizeof(int) + 1))
						{
							int br = 0;
							while (br < sizeof(int))
							{
								int read = sendStream.Read(lengthItem.Buffer, br, sizeof(int) - br, Timeout, TokenSource);
								if (read == 0)
								{
									throw new BufferPoolInvokeException("Unable to read from stream");
								}
								br += read;
							}

							lengthToRead = BitConverter.ToInt32(lengthItem.Buffer, 0);
						}

						// The reply stream is disposed here only if copying fails; on success its
						// ownership passes to the caller.
						var item = new BufferPoolMemoryStream();
						try
						{
							int br = 0;
							while (br < lengthToRead)
							{
								int read = item.CopyFrom(sendStream, Timeout, TokenSource, lengthToRead - br);
								if (read == 0)
								{
									throw new BufferPoolInvokeException("Unable to read from stream");
								}
								br += read;
							}
							return item;
						}
						catch
						{
							item.Dispose();
							throw;
						}
					}
				}
				finally
				{
					Monitor.Exit(sendSocket);
				}
			}
			catch (ObjectDisposedException)
			{
				// A socket disposed during the call is reported as a disposed connection. This
				// exception leaves the method without going through the retry, logging and Dispose
				// steps below.
				throw new BufferPoolInvokeException("Cannot invoke method, connection disposed");
			}
			catch (Exception e)
			{
				// While RetryCount is positive, a failure only uses up one retry and the session
				// stays open. With RetryCount 2, the first two failures leave it open and the
				// third disposes it.
				if (RetryCount > 0)
				{
					RetryCount--;
					throw;
				}

				if (!Terminating)
				{
					// The endpoint was captured before the lock was taken, so it can still be
					// logged after the socket has failed. ToString is guarded so that logging
					// itself cannot throw.
					string endpointModeMessage = null;
					try
					{
						endpointModeMessage = endPoint?.ToString();
					}
					catch
					{ }

					// Failures recognised by their message as a dropped transport are logged at
					// Info, and all others at Warn.
					bool transportException = e.Message.Contains("Unable to read data from the transport connection") ||
					                          e.Message.Contains("Unable to read from stream") ||
					                          e.Message.Contains("on non-connected sockets");

					if (endpointModeMessage != null)
					{
						if (transportException)
						{
							_logger?.Info(OspreyCommonLogs.ErrorInTransportLayer, "An error occurred in transport layer of remote call, terminating connection to {0}: {1}\n{2}", endpointModeMessage, e.Message, e);
						}
						else
						{
							_logger?.Warn(OspreyCommonLogs.ErrorInTransportLayer, "An error occurred in transport layer of remote call, terminating connection to {0}: {1}", e, endpointModeMessage, e.Message);
						}
					}
					else
					{
						if (transportException)
						{
							_logger?.Info(OspreyCommonLogs.ErrorInTransportLayer2, "An error occurred in transport layer of remote call, terminating connection to {0}: {1}\n{2}", endpointModeMessage, e.Message, e);
						}
						else
						{
							_logger?.Warn(OspreyCommonLogs.ErrorInTransportLayer2, "An error occurred in transport layer of remote call, terminating connection: {0} : {1}", e, endpointModeMessage, e.Message);
						}
					}
				}

				// Any failure that is not retried tears down the whole session, both sockets
				// included.
				Dispose();

				throw;
			}
		}

		/// <summary>
		/// Same framing and locking as the stream overload, but the request comes from the first
		/// methodInfoLength bytes of a byte array. The reply is returned in a pooled buffer that
		/// the caller must dispose.
		/// </summary>
		public BufferPoolItem Invoke(byte[] methodCallInfo, int methodInfoLength, bool encrypt)
		{
			EndPoint endPoint = null;
			try
			{
				var sendSocket = _sendSocket;
				if (sendSocket == null)
				{
					throw new BufferPoolInvokeException("Cannot invoke method, connection disposed");
				}

				endPoint = _sendSocket?.RemoteEndPoint;
				while (!Monitor.TryEnter(sendSocket, 100))
				{
					sendSocket = _sendSocket;
					if (sendSocket == null)
					{
						throw new BufferPoolInvokeException("Cannot invoke method, connection disposed");
					}
				}

				try
				{
					using (var sendStream = new NetworkStream(sendSocket))
					{
						var bw = new BinaryWriter(sendStream);
						bw.Write(methodInfoLength);
						sendStream.WriteByte((byte)(encrypt ? 1 : 0));
						sendStream.Write(methodCallInfo, 0, methodInfoLength, Timeout, TokenSource);

						int lengthToRead;
						using (var lengthItem = BufferPool.GetBuffer(sizeof(int) + 1))
						{
							int br = 0;
							while (br < sizeof(int))
							{
								int read = sendStream.Read(lengthItem.Buffer, br, sizeof(int) - br, Timeout, TokenSource);
								if (read == 0)
								{
									throw new BufferPoolInvokeException("Unable to read from stream");
								}
								br += read;
							}

							lengthToRead = BitConverter.ToInt32(lengthItem.Buffer, 0);
						}

						// A negative length is rejected before any payload is read.
						if (lengthToRead < 0)
						{
							throw new BufferPoolInvokeException("Invalid response length received");
						}

						using (var responseStream = new BufferPoolMemoryStream())
						{
							int br = 0;
							while (br < lengthToRead)
							{
								int read = responseStream.CopyFrom(sendStream, Timeout, TokenSource, lengthToRead - br);
								if (read == 0)
								{
									throw new BufferPoolInvokeException("Unable to read from stream");
								}

								br += read;
							}

							// The reply is collected into a stream first and then copied into a
							// pooled buffer sized for lengthToRead. BufferLength records how many
							// bytes of item.Buffer are valid.
							var item = BufferPool.GetMBBuffer(lengthToRead);
							try
							{
								responseStream.Position = 0;
								int copied = 0;
								while (copied < lengthToRead)
								{
									int read = responseStream.Read(item.Buffer, copied, lengthToRead - copied);
									if (read == 0)
									{
										throw new BufferPoolInvokeException("Unable to read from stream");
									}

									copied += read;
								}

								item.BufferLength = lengthToRead;

								return item;
							}
							catch
							{
								item.Dispose();
								throw;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(sendSocket);
				}
			}
			catch (Exception e)
			{
				// This overload has no separate ObjectDisposedException handler, so a socket
				// disposed mid-call also counts against RetryCount or disposes the session.
				if (RetryCount > 0)
				{
					RetryCount--;
					throw;
				}

				if (!Terminating)
				{
					string endpointModeMessage = null;
					try
					{
						endpointModeMessage = endPoint?.ToString();
					}
					catch
					{ }

					bool transportException = e.Message.Contains("Unable to read data from the transport connection") ||
					                          e.Message.Contains("Unable to read from stream") ||
					                          e.Message.Contains("on non-connected sockets");

					if (endpointModeMessage != null)
					{
						if (transportException)
						{
							_logger?.Info(OspreyCommonLogs.ErrorInTransportLayer, "An error occurred in transport layer of remote call, terminating connection to {0}: {1}\n{2}", endpointModeMessage, e.Message, e);
						}
						else
						{
							_logger?.Warn(OspreyCommonLogs.ErrorInTransportLayer, "An error occurred in transport layer of remote call, terminating connection to {0}: {1}", e, endpointModeMessage, e.Message);
						}
					}
					else
					{
						if (transportException)
						{
							_logger?.Info(OspreyCommonLogs.ErrorInTransportLayer2, "An error occurred in transport layer of remote call, terminating connection to {0}: {1}\n{2}", endpointModeMessage, e.Message, e);
						}
						else
						{
							_logger?.Warn(OspreyCommonLogs.ErrorInTransportLayer2, "An error occurred in transport layer of remote call, terminating connection: {0} : {1}", e, endpointModeMessage, e.Message);
						}
					}
				}
				Dispose();
				throw;
			}
		}

		/// <summary>
		/// Starts one asynchronous receive of the 5-byte call header: the 4-byte length plus the
		/// flag byte. The pooled buffer travels as the async state so that ReceiveCall can dispose
		/// it.
		/// </summary>
		internal void StartReceiveCallHandling()
		{
			try
			{
				BufferPoolItem readBufferPool = BufferPool.GetBuffer(sizeof(int) + 1);
				_receiveSocket.BeginReceive(readBufferPool.Buffer, 0, sizeof(int) + 1, SocketFlags.None, ReceiveCall, readBufferPool);
			}
			catch (Exception ex)
			{
				if (!Terminating)
				{
					string endpointModeMessage = null;
					try
					{
						// Null sockets or endpoints give an empty string, so the message is null
						// only when reading RemoteEndPoint throws.
						endpointModeMessage = _receiveSocket?.RemoteEndPoint?.ToString() ?? "";
					}
					catch
					{ }

					if (endpointModeMessage != null)
					{
						_logger?.Warn(OspreyCommonLogs.ErrorHandlingIncomingCall, "An error occurred while handling incoming call from {0} on StartReceiveCallHandling, terminating connection", ex, endpointModeMessage);
					}
					else
					{
						_logger?.Warn(OspreyCommonLogs.ErrorHandlingIncomingCall2, "An error occurred while handling incoming call on StartReceiveCallHandling, terminating connection", ex);
					}
				}

				// If the receive cannot even be started, the session is closed, because no further
				// incoming calls could be read.
				Dispose();
			}
		}

		/// <summary>
		/// Handles one incoming call and then re-arms the receive, so calls on this session are
		/// processed strictly one after another.
		/// </summary>
		private void ReceiveCall(IAsyncResult asyncResult)
		{
			EndPoint endPoint = null;
            using (BufferPoolItem readBufferPool = (BufferPoolItem)asyncResult.AsyncState)
			{
				try
				{
					var receiveSocket = _receiveSocket;
					if (receiveSocket != null)
					{
						endPoint = receiveSocket.RemoteEndPoint;

						// A cancelled token source is turned into an exception, so cancellation
						// goes through the same close path as a dropped connection.
						if (TokenSource.IsCancellationRequested)
						{
							throw new OperationCanceledException();
						}

						using (var receiveNetworkStream = new NetworkStream(receiveSocket))
						{
							// EndRead completes the receive started on the socket and reports how
							// many header bytes arrived; the loop below fills in the rest.
							int br = receiveNetworkStream.EndRead(asyncResult);
							byte[] lengthBa = readBufferPool.Buffer;
							while (br != lengthBa.Length)
							{
								int read = receiveNetworkStream.Read(lengthBa, br, lengthBa.Length - br, Timeout, TokenSource);
								if (Terminating)
								{
									break;
								}

								if (read == 0)
								{
									// A closed connection shuts the session quietly when error
									// logging is disabled or teardown is already under way;
									// otherwise it is raised as an error.
									if (_disableDisposeErrorLog || Terminating)
									{
										Dispose();
										return;
									}
									else
									{
										throw new IOException("Unable to read from stream");
									}
								}

								br += read;
							}

							if (!Terminating)
							{
								// Byte 4 of the header is the encryption flag, and only the value
								// 1 means encrypted.
								int length = BitConverter.ToInt32(lengthBa, 0);
								bool encrypted = lengthBa[sizeof(int)] == 1;
								// A negative length marks the session as terminating; after the
								// using blocks end, the Terminating check disposes the session
								// instead of re-arming the receive.
								if (length < 0)
								{
									Terminating = true;
								}
								else
								{
									using (var bufferPoolStream = new BufferPoolMemoryStream())
									{
										br = 0;
										// The loop runs until exactly length bytes are copied, and
										// stops early if Dispose starts on another thread.
										while (br != length)
										{
											int read = bufferPoolStream.CopyFrom(receiveNetworkStream, Timeout, TokenSource, length - br);

											if (Terminating)
											{
												break;
											}

											if (read == 0)
											{
												throw new IOException("Unable to read from stream");
											}

											br += read;
										}


										if (!Terminating)
										{
											bufferPoolStream.Position = 0;
											using (var results = _secureChannelStub.Invoke(bufferPoolStream, encrypted))
											{
												// The reply goes back as a 4-byte length and the
												// payload with no flag byte, which is the shape
												// Invoke reads on the calling side.
												var sendStream = new BinaryWriter(receiveNetworkStream);
												sendStream.Write((int)results.Length);
												results.Position = 0;
												results.CopyTo(receiveNetworkStream, Timeout, TokenSource);
											}
										}
									}

								}
							}
						}
					}
				}
				catch (Exception e)
				{
					if (!_disableDisposeErrorLog && !Terminating)
					{
						string endpointModeMessage = endPoint != null ? endPoint.ToString() : null;

						// Cancellation and closed-socket errors are logged as an ordinary close;
						// everything else is logged as a failed call. All of these are logged at
						// Debug only.
						if (TokenSource.IsCancellationRequested ||
							(((e is IOException || e is InvalidOperationException) && e.Message.Contains("non-connected")) || (e is IOException && e.Message.Contains("Unable to read"))))
						{
							_logger?.Debug(OspreyCommonLogs.ConnectionClosed, "Connection from {0} was closed", endpointModeMessage ?? "NULL");
						}
						else if (endpointModeMessage != null)
						{
							_logger?.Debug(OspreyCommonLogs.ErrorHandlingIncomingCallOnReceive, "An error occurred while handling incoming call from {0} on ReceiveCall, terminating connection: {1}", endpointModeMessage, e);
						}
						else
						{
							_logger?.Debug(OspreyCommonLogs.ErrorHandlingIncomingCallOnReceive, "An error occurred while handling incoming call on ReceiveCall, terminating connection", e);
						}
					}

					Dispose();
					return;
				}
			}

			if (Terminating)
			{
				Dispose();
				return;
			}

			// Re-arming only after the reply is written keeps at most one receive outstanding per
			// session.
			StartReceiveCallHandling();
		}

        /// <summary>
        /// Can be called from several threads and from every error path; the flag swap under _lock
        /// lets only the first call run the teardown.
        /// </summary>
        public void Dispose()
        {
	        bool disposing;
			lock (_lock)
	        {
				disposing = !IsDisposed;
		        IsDisposed = true;
	        }

	        if (disposing)
	        {
		        try
		        {
			        string endPointAddress = _receiveSocket?.RemoteEndPoint?.ToString().Split(':')[0];
					// Connections from the local loopback address are closed without logging.
					if (endPointAddress?.StartsWith("127.0.0.1") == false)
			        {
				        _logger?.Debug(OspreyCommonLogs.ClosingConnection, "Closing connection with {0}", _receiveSocket?.RemoteEndPoint);
			        }
		        }
		        catch
		        { }

                // Indicate that we are in the process of terminating the connection
                Terminating = true;

                // Terminating is already set when Disposing is raised, so errors caused by the
                // socket closing are not logged as failures.
                Disposing?.Invoke(this);

		        // The socket fields are set to null so that Invoke's lock loop and
		        // IsSocketsConnected see the session as closed.
		        _sendSocket?.Dispose();
		        _sendSocket = null;

		        _receiveSocket?.Dispose();
		        _receiveSocket = null;

		        // The session owns its callback target and disposes it along with the sockets.
		        _callbackTarget?.Dispose();
	        }
        }

		public EndPoint GetRemoteEndpoint()
		{
			// Both endpoint getters return null once the session is disposed, because they read
			// the nulled send socket.
			return _sendSocket?.RemoteEndPoint;
		}

		public EndPoint GetLocalEndpoint()
		{
			return _sendSocket?.LocalEndPoint;
		}

		public TimeSpan Timeout { get; private set; }
		private IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
		public CancellationTokenSource TokenSource { get; private set; }
		public Guid SessionKey { get; set; }
		public DateTime CreateTime { get; set; }
		public ICallbackTargetInfo CallbackTarget => _callbackTarget;
		public bool Initialized { get; set; }
		private object _lock = new object();
		public bool IsDisposed { get; set; }
		/// <summary>
		/// The default of 3 matches the highest version that ConnectToHost will accept.
		/// </summary>
		public int ProtocolVersion { get; set; } = 3;
		/// <summary>
		/// Set by Dispose or by a negative call length; read by the receive loop and error paths to
		/// stop work and skip error logging.
		/// </summary>
		public bool Terminating { get; set; }
		/// <summary>
		/// Number of further Invoke failures that will be passed on to the caller without disposing
		/// the session.
		/// </summary>
		public int RetryCount { get; set; }
		public object SessionInvokeLock { get; } = new object();
		public bool IsSocketsConnected
		{
			get
			{
				// Both fields are copied to locals first, so a concurrent Dispose cannot null them
				// between the null check and the Connected check.
				var receiveSocket = _receiveSocket;
				var sendSocket = _sendSocket;
				return receiveSocket != null && sendSocket != null && receiveSocket.Connected && sendSocket.Connected;
			}
		}

		public event Action<IOspreySession> Disposing;
		// listener constructed objects
		private Socket _receiveSocket;
		private Socket _sendSocket;
		private ISecureStub _secureChannelStub;
		private ICallbackTargetInfo _callbackTarget;
		/// <summary>
		/// Set by the socket InitiateListenerSession overload or by auto-authentication; suppresses
		/// error logging when the connection drops.
		/// </summary>
		private bool _disableDisposeErrorLog;
    }
}
