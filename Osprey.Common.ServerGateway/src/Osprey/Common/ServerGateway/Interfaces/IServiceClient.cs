/*
 * A service client identified by Id, with a connection flag, a callback, and handlers for gateway
 * status, task status and task progress changes.
 */
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.ServerGateway.Interfaces
{
    public interface IServiceClient
    {
        string Id { get;}
        bool IsConnected { get; set; }
        
        IOspreyClientCallback Callback { get; set; }

        void OnStatusChanged(ServerGatewayEvent @event);
        void OnTaskStatusChanged(TaskInfo task);
        void OnTaskProgressChanged(TaskInfo task);
    }
}
