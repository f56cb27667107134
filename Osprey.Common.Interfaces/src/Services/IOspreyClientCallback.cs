using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Implemented by clients who wish to receive command execution and process state events from the OE.
    /// </summary>
    [ServiceContract]
    public interface IOspreyClientCallback
    {
        /// <summary>
        /// One-way: the server does not wait for the client, so a slow or faulted client cannot
        /// stall server events.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void StatusChanged(ServerGatewayEvent @event);

        [OperationContract(IsOneWay = true)]
        void TaskProgressChanged(TaskInfo taskInfo);

        /// <summary>
        /// TaskProgressChanged reports progress within a task, while this reports changes to the
        /// task's state.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void TaskStatusChanged(TaskInfo taskInfo);
    }
}
