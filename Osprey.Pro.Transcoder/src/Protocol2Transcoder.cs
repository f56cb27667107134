/*
 * Decodes a JSON DuoData with Newtonsoft.Json, using the DuoData and harmonics converters, and
 * writes it back to the client in the System.Text.Json format of TranscoderProtocol.WriteDuoData.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Newtonsoft.Json;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;

namespace Osprey.Pro.Transcoder
{
    class Protocol2Transcoder : IDuoDataTranscoder
    {
        public void DecodeDuoData(byte[] buffer, int bufferLength, NetworkStream stream)
        {
            var serializer = new JsonSerializer();
            serializer.Converters.Add(new DuoDataConverter());
            serializer.Converters.Add(HarmonicsDataTransferConverterNewton.Instance);
            var duoData = serializer.Deserialize<DuoData>(new JsonTextReader(new StreamReader(new MemoryStream(buffer, 0, bufferLength))));
            TranscoderProtocol.WriteDuoData(duoData, stream);
        }

        public void EncodeMethodCall(string methodName, NetworkStream stream, byte[] buffer, object[] args)
        {
            // Method calls are not handled for this protocol; AcceptCallback catches the exception
            // and closes the connection.
            throw new NotSupportedException();
        }
    }
}
