/*
 * Parses and rewrites DuoData with the shared System.Text.Json options, so the payload comes back
 * in the same format; method calls are not supported.
 */
using System;
using System.Net.Sockets;

namespace Osprey.Pro.Transcoder
{
    class Protocol3Transcoder : IDuoDataTranscoder
    {
        public void DecodeDuoData(byte[] buffer, int bufferLength, NetworkStream stream)
        {
            var duoData = TranscoderProtocol.ReadDuoData(buffer, bufferLength);
            TranscoderProtocol.WriteDuoData(duoData, stream);
        }

        public void EncodeMethodCall(string methodName, NetworkStream stream, byte[] buffer, object[] args)
        {
            throw new NotSupportedException();
        }
    }
}
