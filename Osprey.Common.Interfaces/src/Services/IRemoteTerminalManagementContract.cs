using System;
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Main interface into remote terminal.
    /// </summary>
    [ServiceContract]
    public interface IRemoteTerminalManagementContract
    {
        /// <summary>
        /// Generates a new SSH key for all remote terminal connections
        /// </summary>
        /// <returns>True if successful</returns>
        [OperationContract]
        bool GenerateKeyForRemoteTerminal();

        /// <summary>
        /// Retreives the public SSH key generated for all remote terminal connections
        /// </summary>
        [OperationContract]
        string RetreiveKeyForRemoteTerminal();

        /// <summary>
        /// Start up the remote monitoring virtual machines.
        /// </summary>
        /// <param name="remoteHost">Name or IP of remote host to connect to.</param>
        /// <param name="remotePort">The port number of the remote host to connect to.</param>
        /// <param name="remoteUser">The user to connect as.</param>
        /// <param name="key">Private key to use for connection.</param>
        /// <returns>Details regarding the remote terminal connection.</returns>
        [OperationContract]
        RemoteTerminalInfo StartRemoteTerminal(string remoteHost, ushort remotePort, string remoteUser, byte[] key = null);

        /// <summary>
        /// Request to stop the remote terminal
        /// </summary>
        /// <param name="id">Id of terminal to shut down</param>
        /// <returns>True if success</returns>
        [OperationContract]
        bool StopRemoteTerminal(Guid id);

        /// <summary>
        /// Ask for a list of remote terminal connections.
        /// </summary>
        /// <returns>Array of remote terminals</returns>
        [OperationContract]
        RemoteTerminalInfo[] ListRemoteTerminals();
    }
}
