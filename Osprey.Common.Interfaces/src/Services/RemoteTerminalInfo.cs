using System;
using System.Runtime.Serialization;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Info about remote command line terminal
    /// </summary>
    [Serializable]
    [DataContract]
    public class RemoteTerminalInfo
    {
        /// <summary>
        /// ID of remote terminal
        /// </summary>				
        [DataMember]
        public Guid Id { get; private set; }

        /// <summary>
        /// Remote endpoint host
        /// </summary>
        [DataMember]
        public string RemoteHost { get; private set; }

        /// <summary>
        /// Remote endpoint port 
        /// </summary>
        [DataMember]
        public int RemotePort { get; private set; }

        /// <summary>
        /// Remote terminal information
        /// </summary>
        /// <param name="id">ID of Remote Terminal</param>
        /// <param name="remoteHost">Host of WCF server for remote terminal</param>
        /// <param name="remotePort">WCF port of remote terminal</param>
        public RemoteTerminalInfo(Guid id, string remoteHost, int remotePort)
        {
            // Setters are private, so Id, host and port are fixed at construction; DataContract
            // serialization still fills them in on the receiving side. No check is made on any of
            // them.
            Id = id;
            RemoteHost = remoteHost;
            RemotePort = remotePort;
        }
    }
}
