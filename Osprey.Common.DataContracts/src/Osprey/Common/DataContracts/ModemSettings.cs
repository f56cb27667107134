/*
 * Modem settings data contract, extending the inherited firewall block flags with SIM PIN,
 * authentication and routing options. Validate checks settings only while the modem is enabled,
 * and ToString gives a one-line summary for logs.
 */
using System;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	public class ModemSettings : FirewallBlockSettings
	{
		public bool Enabled { get; set; }
		public string Apn { get; set; }
		public string WatchdogAddress { get; set; }
		public bool ShareNetwork { get; set; }
		public bool PinRequired { get; set; }
		public string Pin { get; set; }
		public string AuthType { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		public bool? DefaultRoute { get; set; }
		public bool ConnectOspreyViaModem { get; set; }

		/// <summary>
		/// Throws exception if not all mandatory fields are assigned with legal value
		/// </summary>
		public void Validate()
		{		
			// A disabled modem needs no APN, so nothing is checked then; an empty string passes,
			// since only null is rejected.
			if (Enabled)
			{
				if (Apn == null)
					throw new Exception("Apn may not be null");
			}
		}

		public override string ToString()
		{
			// The summary leaves out the PIN, authentication, user name, password and routing
			// fields, and GetValueOrDefault prints an unset block flag as False.
			var str = $"Enabled={Enabled};" +
			          $"Apn={Apn};" +
			          $"WatchdogAddress={WatchdogAddress}," +
			          $"BlockScada={BlockScada.GetValueOrDefault()}," +
			          $"BlockFileTransfer={BlockFileTransfer.GetValueOrDefault()}," +
			          $"BlockRemoteAccess={BlockRemoteAccess.GetValueOrDefault()}," +
			          $"BlockHmi={BlockHmi.GetValueOrDefault()}," +
			          $"BlockMeterGateway={BlockMeterGateway.GetValueOrDefault()}," +
			          $"BlockDhcp={BlockDhcp.GetValueOrDefault()}," +
			          $"BlockTime={BlockTime.GetValueOrDefault()}," +
			          $"BlockSnmp={BlockSnmp.GetValueOrDefault()}";
			return str;
		}
	}
}
