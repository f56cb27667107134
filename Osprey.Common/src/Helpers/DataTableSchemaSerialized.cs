/*
 * Holds a remoting version together with an XML schema string and an XML diffgram string, set
 * either through the three-argument constructor or through the properties after the empty one.
 */
using System;
using System.Buffers;
using System.Net.Sockets;

namespace Osprey.Common.Helpers
{
    internal class DataTableSchemaSerialized
    {
        public DataTableSchemaSerialized() { }

        public DataTableSchemaSerialized(Version remotingVersion, string xmlSchema, string xmlDiffGram)
        {
            RemotingVersion = remotingVersion;
            XmlSchema = xmlSchema;
            XmlDiffGram = xmlDiffGram;
        }

        public Version RemotingVersion { get; set; }
        public string XmlSchema { get; set; }
        public string XmlDiffGram { get; set; }
    }
}
