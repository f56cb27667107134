using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// This class is used to read or write the network information to Linux
	/// </summary>
	[Serializable]
	[DataContract]
	public class NetworkInfo
	{
		/// <summary>
		/// Leaves EthNum at 0 and Vlan null; code should use the other constructor.
		/// </summary>
		[Obsolete("Only used for serialization")]
		public NetworkInfo()
		{
		}
        
		public NetworkInfo(int ethNum, int? vlan)
		{
			EthNum = ethNum;
			Vlan = vlan;
		}

		#region Properties

		/// <summary>
		/// “static” or "dhcp" to indicate the IPv4 address configuration method for this interface.
		/// <para>
		/// The IPv6 address configuration method may be separately configured using the &lt;eth-num&gt;ipv6dhcp attribute.
		/// </para>
		/// </summary>
		[DataMember(Order = 1)]
		public string Method { get; set; }

		/// <summary>
		/// IPv4 address of the CP.
		/// </summary>
		[DataMember(Order = 2)]
		public string Address { get; set; }

		/// <summary>
		/// IPv4 network mask of the CP.
		/// </summary>
		[DataMember(Order = 3)]
		public string Netmask { get; set; }

		/// <summary>
		/// IPv4 DNS of the CP.
		/// </summary>
		[DataMember(Order = 4)]
		public string Dns { get; set; }

		/// <summary>
		/// IPv4 Gateway of the CP.
		/// </summary>
		[DataMember(Order = 5)]
		public string Gateway { get; set; }

		/// <summary>
		/// Id for the Ethernet interface.
		/// </summary>
		[DataMember(Order = 6)]
		public int EthNum { get; set; }

		/// <summary>
		/// VLAN for the specified interface if userid is an integer between 1 and 4090
		/// </summary>
		[DataMember(Order = 7)]
		public int? Vlan { get; set; }

		/// <summary>
		/// Nullable so that "not set" can be told apart from false.
		/// </summary>
		[DataMember(Order = 8)]
		public bool? DefaultRoute { get; set; }

		[DataMember(Order = 9)]
		public bool? ForbidDhcpServerMode { get; set; }
		#endregion

		#region Overrides

		public override string ToString()
		{
			// Leaves out EthNum and ForbidDhcpServerMode.
			return string.Format("Method={0};Address={1};Netmask={2};Dns={3};Gateway={4};Vlan={5};DefaultRoute={6}",
				Method, Address,
				Netmask, Dns,
				Gateway, Vlan, DefaultRoute);
		}

		#endregion
	}
}
