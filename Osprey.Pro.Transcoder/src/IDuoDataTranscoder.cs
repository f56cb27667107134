/*
 * Declares the two operations each protocol transcoder implements, both replying on the client's
 * stream.
 */
using System.Net.Sockets;

namespace Osprey.Pro.Transcoder
{
    interface IDuoDataTranscoder
    {
        void DecodeDuoData(byte[] buffer, int bufferLength, NetworkStream stream);
        void EncodeMethodCall(string methodName, NetworkStream stream, byte[] buffer, object[] args);
    }
}
