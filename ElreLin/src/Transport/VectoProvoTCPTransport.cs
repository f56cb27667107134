using System;
using System.IO;
using System.Net.Sockets;

namespace ElreLin.Transport
{
	/// <summary>
	/// VECTO/PROVO transport over TCP (the instrument's serial line behind a network bridge). Packets are framed
	/// by their first byte, which holds the packet length.
	/// </summary>
	public class VectoProvoTCPTransport : IVectoProvoTransport
	{
		/// <summary>
		/// Port used when none is given.
		/// </summary>
		public const int DefaultPort = 2000;

		private readonly string _host;
		private readonly int _port;
		private TcpClient _client;
		private NetworkStream _stream;

		public VectoProvoTCPTransport(string host)
			: this(host, DefaultPort)
		{
		}

		public VectoProvoTCPTransport(string host, int port)
		{
			if (host == null)
				throw new ArgumentNullException("host");
			_host = host;
			_port = port;
			ConnectTimeout = TimeSpan.FromSeconds(10);
			ReceiveTimeout = TimeSpan.FromSeconds(5);
		}

		/// <summary>
		/// Time allowed for the TCP connection to open.
		/// </summary>
		public TimeSpan ConnectTimeout { get; set; }

		/// <summary>
		/// Time to wait for a packet before Receive throws VectoProvoTransportTimeoutException.
		/// </summary>
		public TimeSpan ReceiveTimeout { get; set; }

		public bool Connected
		{
			// TcpClient.Connected reflects the socket state as of the last I/O, so a dropped peer
			// shows only after a read or write fails.
			get { return _client != null && _client.Connected; }
		}

		/// <summary>
		/// Connect does nothing when already connected. Otherwise a client no longer reported as
		/// connected is closed before a new one opens.
		/// </summary>
		public void Connect()
		{
			if (Connected)
				return;
			Disconnect();
			var client = new TcpClient();
			try
			{
				// Wait returns false on timeout. A refused or failed connect comes out as an
				// AggregateException, which is unwrapped below so the message names the real
				// cause.
				if (!client.ConnectAsync(_host, _port).Wait(ConnectTimeout))
					throw new TimeoutException(string.Format("No connection within {0}.", ConnectTimeout));
				// NoDelay sends small packets at once instead of holding them back to coalesce.
				client.NoDelay = true;
			}
			catch (Exception ex)
			{
				client.Close();
				var inner = ex is AggregateException ? ex.InnerException : ex;
				throw new VectoProvoTransportConnectException(string.Format("Unable to connect to {0}:{1}: {2}", _host, _port, inner.Message), inner);
			}
			// The client is stored only after success, so a failed Connect leaves Connected false.
			_client = client;
			_stream = client.GetStream();
		}

		public void Disconnect()
		{
			if (_client != null)
			{
				_client.Close();
				_client = null;
				_stream = null;
			}
		}

		public byte[] Receive()
		{
			var stream = GetStream();
			// ReceiveTimeout is applied on every call, so a changed value takes effect on the next
			// Receive. For example, 5 s becomes 5000 ms.
			stream.ReadTimeout = (int)ReceiveTimeout.TotalMilliseconds;
			var length = new byte[1];
			ReadFully(stream, length, 0, 1);
			// A length byte of 0 is treated as 1, so the packet is just the length byte. A length
			// byte of 5 gives a 5-byte packet: the length byte itself plus 4 more bytes read from
			// the stream.
			var packet = new byte[Math.Max((int)length[0], 1)];
			packet[0] = length[0];
			ReadFully(stream, packet, 1, packet.Length - 1);
			return packet;
		}

		public void Send(byte[] packet)
		{
			var stream = GetStream();
			try
			{
				stream.Write(packet, 0, packet.Length);
			}
			catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
			{
				Disconnect();
				throw new VectoProvoTransportBrokenException("Send failed: " + ex.Message, ex);
			}
		}

		/// <summary>
		/// Discards any bytes already received.
		/// </summary>
		public bool Flush()
		{
			if (!Connected)
				return false;
			var buffer = new byte[256];
			// Available counts only bytes already buffered, so this loop never blocks.
			while (_client.Available > 0)
				_stream.Read(buffer, 0, Math.Min(buffer.Length, _client.Available));
			return true;
		}

		public void Dispose()
		{
			Disconnect();
		}

		private NetworkStream GetStream()
		{
			if (!Connected)
				throw new VectoProvoTransportBrokenException(string.Format("Not connected to {0}:{1}.", _host, _port));
			return _stream;
		}

		/// <summary>
		/// A read timeout shows as TimedOut (.NET Framework) or WouldBlock (Mono).
		/// </summary>
		private static bool IsTimeout(SocketException ex)
		{
			return ex != null && (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.WouldBlock);
		}

		private void ReadFully(NetworkStream stream, byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				int n;
				// A timeout leaves the connection open so the caller can try again. The timeout
				// filter has to come before the general IOException clause, which disconnects.
				try
				{
					n = stream.Read(buffer, offset, count);
				}
				catch (IOException ex) when (IsTimeout(ex.InnerException as SocketException))
				{
					throw new VectoProvoTransportTimeoutException(string.Format("No data from {0}:{1} within {2}.", _host, _port, ReceiveTimeout), ex);
				}
				catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
				{
					Disconnect();
					throw new VectoProvoTransportBrokenException("Receive failed: " + ex.Message, ex);
				}
				// Read returning 0 means the peer closed the connection.
				if (n == 0)
				{
					Disconnect();
					throw new VectoProvoTransportBrokenException(string.Format("Connection to {0}:{1} closed by the peer.", _host, _port));
				}
				offset += n;
				count -= n;
			}
		}
	}
}
