/*
 * Turns a binary-serialized DuoData payload into the transcoder protocol on a network stream, and
 * sends a method call as a length-prefixed, binary-serialized name-and-arguments pair.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Pro.Transcoder
{
    class Protocol1Transcoder : IDuoDataTranscoder
    {
        public void DecodeDuoData(byte[] buffer, int bufferLength, NetworkStream stream)
        {
            var formatter = new BinaryFormatter { Binder = new AllowedTypesBinder() };
            var duoData = (DuoData)formatter.Deserialize(new MemoryStream(buffer, 0, bufferLength));
            TranscoderProtocol.WriteDuoData(duoData, stream);
        }

        public void EncodeMethodCall(string methodName, NetworkStream networkStream, byte[] buffer, object[] args)
        {
            var formatter = new BinaryFormatter();
            // The stream wraps the caller's fixed-size buffer and cannot grow, so a serialized
            // call larger than the buffer throws.
            var ms  = new MemoryStream(buffer);
            formatter.Serialize(ms, new object[]{methodName, args} );
            // After serializing, Position equals the number of bytes written.
            var numBytes = (int)ms.Position;
            ms.Position = 0;
            // A 4-byte length prefix, in the machine's byte order, precedes the payload.
            networkStream.Write(BitConverter.GetBytes(numBytes), 0, 4);
            networkStream.Write(buffer, 0, numBytes);
        }
    }
}
