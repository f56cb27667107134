using System;
using System.Collections.Generic;
using ElreLin.Sender;
using ElreLin.Transport;
using Xunit;

namespace Osprey.Tests.Legacy
{
    public class VectoProvoSenderTests
    {
        private const byte MsgId = 0x3C;

        /// <summary>In-memory transport: each Receive returns Reply(last sent packet); null means a timeout.</summary>
        private class LoopbackTransport : IVectoProvoTransport
        {
            /// <summary>
            /// Every packet sent, in order. Receive answers the last one.
            /// </summary>
            public readonly List<byte[]> Sent = new List<byte[]>();
            public int Receives;
            /// <summary>
            /// Called with the last sent packet and the count of Receive calls so far. Returning
            /// null stands for a timeout.
            /// </summary>
            public Func<byte[], int, byte[]> Reply;
            public bool Connected { get; private set; }
            public void Connect() { Connected = true; }
            public void Disconnect() { Connected = false; }
            public void Send(byte[] packet) { Sent.Add(packet); }
            public bool Flush() { return true; }
            public void Dispose() { }

            public byte[] Receive()
            {
                var reply = Reply(Sent[Sent.Count - 1], Receives++);
                if (reply == null)
                    throw new VectoProvoTransportTimeoutException("no reply");
                return reply;
            }
        }

        private static byte[] ReplyTo(byte[] request, byte msgId, params byte[] payload)
        {
            // The reply carries the instrument number read little-endian from request bytes 2 and
            // 3.
            return VectoProvoPacket.Encode(VectoProvoInstrumentType.ProvoGraph, (ushort)(request[2] | request[3] << 8), msgId, payload, true);
        }

        [Fact]
        public void SendReceive_SendsFramedPacketAndReturnsReplyWithMatchingId()
        {
            // A stray reply for another message comes first and is skipped.
            var transport = new LoopbackTransport { Reply = (req, n) => n == 0 ? ReplyTo(req, 0x00, 9) : ReplyTo(req, MsgId, 7, 8) };
            var sender = new VectoProvoSender(VectoProvoInstrumentType.ProvoGraph, 0x1234, transport);

            var reply = sender.SendReceive(MsgId, new byte[] { 5 });

            // The frame is 7 bytes, the same as its first byte. The instrument number 0x1234 goes
            // little-endian (0x34, 0x12). The last byte is the sum of the others truncated to a
            // byte: 7 + 104 + 52 + 18 + 60 + 5 = 246.
            Assert.Equal(new byte[] { 7, 104, 0x34, 0x12, MsgId, 5, (byte)(7 + 104 + 0x34 + 0x12 + MsgId + 5) }, transport.Sent[0]);
            Assert.Equal(new byte[] { 7, 8 }, reply.Payload);
            Assert.Equal(0x1234, reply.InstrumentNumber);
            // The stray reply was skipped without sending again.
            Assert.Single(transport.Sent);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SendReceive_InvalidRepliesAreDiscardedThenRetriedThenCommsFailure(bool badChecksum)
        {
            var transport = new LoopbackTransport
            {
                Reply = (req, n) =>
                {
                    // Either the ID differs from the request or the checksum is off by one. Both
                    // end in VectoProvoInvalidPacketException.
                    var reply = ReplyTo(req, badChecksum ? MsgId : (byte)(MsgId + 1), 1);
                    if (badChecksum) reply[reply.Length - 1]++;
                    return reply;
                }
            };
            var sender = new VectoProvoSender(VectoProvoInstrumentType.ProvoGraph, 1, transport);

            var ex = Assert.Throws<VectoProvoCommsFailureException>(() => sender.SendReceive(MsgId));

            Assert.IsType<VectoProvoInvalidPacketException>(ex.InnerException);
            // Each attempt sends once, then reads up to MaxNoReceiveAttempts replies before
            // sending again.
            Assert.Equal(sender.MaxNoSendReceiveAttempts, transport.Sent.Count);
            Assert.Equal(sender.MaxNoSendReceiveAttempts * sender.MaxNoReceiveAttempts, transport.Receives);
        }

        [Fact]
        public void SendReceive_NoReplyIsRetriedThenCommsFailure()
        {
            var transport = new LoopbackTransport { Reply = (req, n) => null };
            var sender = new VectoProvoSender(VectoProvoInstrumentType.ProvoGraph, 1, transport) { MaxNoSendReceiveAttempts = 3 };

            var ex = Assert.Throws<VectoProvoCommsFailureException>(() => sender.SendReceive(MsgId));

            Assert.IsType<VectoProvoTransportTimeoutException>(ex.InnerException);
            // Each timeout leads to a resend, up to MaxNoSendReceiveAttempts, here 3.
            Assert.Equal(3, transport.Sent.Count);
        }
    }
}
