// Stand-in for a legacy ProVo / VECTO meter behind its serial-to-TCP bridge: a TCP peer on 127.0.0.1 that answers ElreLin frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LegacyMeter
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers ElreLin request frames: LEN, DST (instrument type), NUM (2 bytes), ID, payload, CHK
    /// (sum of the bytes before it). Replies carry DST | 0x80 and echo NUM and ID. Requests with a bad checksum, another
    /// instrument type or another instrument number get no answer, like a meter on a shared serial line.
    /// </summary>
    public sealed class LegacyMeterServer : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private volatile bool _stopped;

        public LegacyMeterServer(int port = 0, ushort provoNumber = 1234, ushort vectoNumber = 5678)
        {
            Provo = new ProvoGraphStandIn(provoNumber);
            Vecto = new VectoGraphStandIn(vectoNumber);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "LegacyMeter accept" }.Start();
        }

        public int Port { get; }
        public ProvoGraphStandIn Provo { get; }
        public VectoGraphStandIn Vecto { get; }

        /// <summary>When set, the meter reads requests but sends nothing back.</summary>
        public bool Silent { get; set; }

        /// <summary>When set, every reply goes out with a wrong checksum.</summary>
        public bool CorruptChecksums { get; set; }

        public void Dispose()
        {
            _stopped = true;
            _listener.Stop();
            lock (_clients)
                foreach (var c in _clients) c.Close();
        }

        private void AcceptLoop()
        {
            while (!_stopped)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (_clients) _clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "LegacyMeter client" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                while (!_stopped)
                {
                    var len = stream.ReadByte();
                    if (len < 0) break;
                    var frame = new byte[Math.Max(len, 1)];
                    frame[0] = (byte)len;
                    for (int got = 1; got < frame.Length; )
                    {
                        var n = stream.Read(frame, got, frame.Length - got);
                        if (n == 0) return;
                        got += n;
                    }
                    var reply = Answer(frame);
                    if (reply != null && !Silent)
                        stream.Write(reply, 0, reply.Length);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                client.Close();
                lock (_clients) _clients.Remove(client);
            }
        }

        private byte[] Answer(byte[] frame)
        {
            if (frame.Length < 6 || Checksum(frame, frame.Length - 1) != frame[frame.Length - 1])
                return null;
            StandInMeter meter = (frame[1] & 0x7F) == ProvoGraphStandIn.InstrumentType ? (StandInMeter)Provo
                               : (frame[1] & 0x7F) == VectoGraphStandIn.InstrumentType ? Vecto : null;
            if (meter == null || (frame[2] | frame[3] << 8) != meter.InstrumentNumber)
                return null;
            var request = new byte[frame.Length - 6];
            Array.Copy(frame, 5, request, 0, request.Length);
            byte[] payload;
            lock (meter)
            {
                meter.Record();
                payload = meter.Answer(frame[4], new BinaryReader(new MemoryStream(request)));
            }
            if (payload == null)
                return null;
            var reply = new byte[6 + payload.Length];
            reply[0] = (byte)reply.Length;
            reply[1] = (byte)(frame[1] | 0x80);
            reply[2] = frame[2];
            reply[3] = frame[3];
            reply[4] = frame[4];
            payload.CopyTo(reply, 5);
            reply[reply.Length - 1] = (byte)(Checksum(reply, reply.Length - 1) + (CorruptChecksums ? 1 : 0));
            return reply;
        }

        private static byte Checksum(byte[] bytes, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++) sum += bytes[i];
            return (byte)sum;
        }
    }
}
