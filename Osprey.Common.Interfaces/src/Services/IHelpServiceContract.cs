/*
 * Declares a WCF contract returning HelpDetails, plus a parameterless void operation named for
 * opening a user guide that callers wait on.
 */
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
    [ServiceContract(Name = "HelpService", Namespace = "http://www.vendor.example/Osprey/Help/1.0.3")]
    public interface IHelpServiceContract
    {
        [OperationContract]
        HelpDetails GetHelpDetails();

        [OperationContract]
        void OpenElveTecUserGuide();
    }
}
