/*
 * Declares a WCF contract that switches networking to DHCP or to manual address, mask, gateway and
 * DNS strings, and reads NetworkInfo or sends and reads an IPV6Model.
 */
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
    [ServiceContract]
    public interface IConnmanConfigService
    {
        [OperationContract]
        void SetDhcpMode();

        [OperationContract]
        void SetManualMode(string ip, string mask, string gateway, string dns);

		[OperationContract]
		NetworkInfo GetNetworkInfo();

        [OperationContract]
        void SeIPV6Mode(IPV6Model ipv6);

        [OperationContract]
        IPV6Model GetIPV6Info();
    }
}
