using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Services
{
    /// <summary>
    /// The OspreyClientServiceMessage events the client raises itself (not the server's StatusChanged ones).
    /// </summary>
    public static class OspreyClientServiceEvent
    {
        /// <summary>
        /// The session to the server ended (the channel closed or its keep-alive timed out): the shell shows the
        /// start-up dialog and reconnects.
        /// </summary>
        public const ServerGatewayEvent monitortimeout = ServerGatewayEvent.ServiceDisconnected;
    }
}
