using System;
using System.Net;
using System.Runtime.Serialization;


namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// This class is used to read or write the network information to Linux
	/// </summary>
	[Serializable]
	[DataContract]
	public class IPV6Model
	{
		/// <summary>
		/// Leaves EthNum at 0; code should use the IPV6Model(int) constructor.
		/// </summary>
		[Obsolete("Only used for serialization")]
		public IPV6Model()
		{
		}

		public IPV6Model(int ethNum)
		{
			EthNum = ethNum;
		}

		#region Properties

		/// <summary>
		/// Interface 1 for ipv6 IP address config method: “static” or "dhcp".
		/// </summary>
		[DataMember(Order = 1)]
		public bool Dhcp { get; set; }

		/// <summary>
		/// IPv6 address of the CP.
		/// </summary>
		[DataMember(Order = 2)]
		public string Address { get; set; }

		/// <summary>
		/// IPv6 prefix length to indicate the network mask of the CP.
		/// </summary>
		[DataMember(Order = 3)]
		public byte PrefixLen { get; set; }

		/// <summary>
		/// IPv6 Gateway of the CP.
		/// </summary>
		[DataMember(Order = 4)]
		public string Gateway { get; set; }

		/// <summary>
		/// IPv6 Privacy Model.
		/// </summary>
		[DataMember(Order = 5)]
		public Ipv6PrivacyMode PrivacyMode { get; set; }

		/// <summary>
		/// Id for the Ethernet interface.
		/// </summary>
		[DataMember(Order = 6)]
		public int EthNum { get; set; }

		#endregion

		#region Overrides

		public override string ToString()
		{
			return $"Eth{EthNum};DHCP={Dhcp};Address={Address};PrefixLen={PrefixLen};Gateway={Gateway};PrivacyMode={PrivacyMode}";
		}

		#endregion
		
		/// <summary>
		/// Throws exception if not all mandatory fields are assigned with legal value
		/// </summary>
		public void Validate()
		{
			// Address and Gateway are checked only for static configuration; with DHCP they may be
			// null or malformed. PrefixLen is not checked.
			if (!Dhcp)
			{
				if (Address == null)
					throw new Exception("Address may not be null");
				// TryParse also accepts IPv4 text, so an IPv4 address passes this check.
				if (!IPAddress.TryParse(Address, out var unused))
					throw new Exception("Address contains illegal value");

				if (Gateway == null)
					throw new Exception("Gateway may not be null");
				if (!IPAddress.TryParse(Gateway, out unused))
					throw new Exception("Gateway contains illegal value");
			}

		}
	}
}
