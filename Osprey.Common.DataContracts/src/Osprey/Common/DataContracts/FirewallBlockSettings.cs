/*
 * Base type for the modem settings contracts, with one optional block flag per traffic category;
 * null means unset, and ModemSettings.ToString prints null as False.
 */
using System;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	public class FirewallBlockSettings
	{
		public bool? BlockScada { get; set; }
		public bool? BlockFileTransfer{ get; set; }
		public bool? BlockRemoteAccess { get; set; }
		public bool? BlockHmi { get; set; }
		public bool? BlockMeterGateway { get; set; }
		public bool? BlockDhcp { get; set; }
		public bool? BlockTime { get; set; }
		public bool? BlockSnmp { get; set; }
	}
}
