using System.Collections.Generic;
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Network settings are split from the gateway contract; each Ethernet port is chosen by ethNum
    /// and may carry VLAN entries.
    /// </summary>
    [ServiceContract]
    public interface IMeterNetworkConfigService
    {
        #region Ipv4
        [OperationContract]
        void SetNetwork(NetworkInfo network);

        /// <summary>
        /// A null vlan selects the port's untagged address, while a value selects that VLAN's
        /// entry.
        /// </summary>
        [OperationContract]
        NetworkInfo GetIPV4Info(int ethNum, int? vlan);

        /// <summary>
        /// Returns the removed entry so the caller can see what was deleted.
        /// </summary>
        [OperationContract]
        NetworkInfo DeleteIPV4Info(int ethNum, int vlan);

        [OperationContract]
        bool DeleteAllIPV4Info(int ethNum);

        [OperationContract]
        List<NetworkInfo> GetIPV4Infos();
        #endregion

        #region Ipv6

        [OperationContract]
        void SetIPV6Mode(IPV6Model ipv6);

        [OperationContract]
        IPV6Model GetIPV6Info(int ethNum);
        #endregion
        #region Dhcp Server
        /// <summary>
        /// Call this only when the meter is stopped or in silent mode, this will force server to allow only meter gateway calls
        /// and reject other calls like configuration or package upgrades. So that you get full network in case of 3G wan and reconnects will not be closed
        /// due to a ping to web server or timesync
        /// </summary>
        [OperationContract]
        void HandleFirstRunAfterBoot();
        [OperationContract]
        bool IsEth0ServerEnabled();
        [OperationContract]
        bool IsEth0ServerPersisted();
        [OperationContract]
        void ToggleEth0DhcpMode();
        /// <summary>
        /// persistDhcpServer keeps the DHCP server running past reboots; timeoutMinutes limits how
        /// long it runs otherwise.
        /// </summary>
        [OperationContract]
        void SetEth0DhcpServerTimeout(bool persistDhcpServer, int timeoutMinutes);
        [OperationContract]
        void SetEth0DhcpServerDefaultTimeout(int timeoutMinutes);
        [OperationContract]
        int GetEth0DhcpServerDefaultTimeout();
        #endregion
    }
}
