/*
 * Modem settings data contract holding enablement, APN, watchdog address, network sharing and an
 * optional default-route flag, on top of the inherited firewall block flags.
 */
using System;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	public class BasicModemSettings : FirewallBlockSettings
	{
		public bool Enabled { get; set; }
		public string Apn { get; set; }
		public string WatchdogAddress { get; set; }
		public bool ShareNetwork { get; set; }
		public bool? DefaultRoute { get; set; }
	}
}
