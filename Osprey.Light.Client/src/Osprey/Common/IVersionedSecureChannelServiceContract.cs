using Osprey.Common.Interfaces.Services;
using System;

namespace Osprey.Common
{
    /// <summary>
    /// An indicator service contract that can negotiate client and service protocol versions
    /// </summary>
    public interface IVersionedSecureChannelServiceContract : ISecureChannelServiceContract, IDisposable
    {
        /// <summary>
        /// Indicates the Protocol version used by this service in this connection
        /// </summary>
        int ProtocolVersion { get; set; }
    }
}
