/*
 * Declares the WCF operations clients use to query and perform registration in account,
 * stand-alone or enterprise mode, check credentials and ping the service.
 */
using Osprey.Common.DataContracts;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Only members marked OperationContract become operations that clients can call.
    /// </summary>
    [ServiceContract]
    public interface IRegistrationServiceContract
    {
        [OperationContract]
        // ReSharper disable once UnusedMethodReturnValue.General
        RegistrationStatus QueryRegistrationStatus();

        [OperationContract]
        void CreateContract();

        [OperationContract]
        void RegisterForAccount(string accountCode, string fleetPassword, string devicePassword);

        [OperationContract]
        void RegisterForStandAlone(string fleetPassword, string devicePassword);

        /// <summary>
        /// The three registration modes differ only in their extra identifier: an account code,
        /// none, or a fleet server.
        /// </summary>
        [OperationContract]
        void RegisterForEnterprise(string fleetServer, string fleetPassword, string devicePassword);

        [OperationContract]
        bool Authorise(string username, string password);

        [OperationContract]
        int Ping(int seq);
    }
}
