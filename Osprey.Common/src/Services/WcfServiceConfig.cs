using System;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Common.Services
{
	/// <summary>
	/// Settings of one WCF service host (and of the clients that call it).
	/// </summary>
	public class WcfServiceConfig : IWcfServiceConfig
	{
		public string Host { get; set; }
		public string BaseServiceUri { get; set; }
		public string MexUri { get; set; }
		public int? Port { get; set; }
		public WcfServiceBindingType BindingType { get; set; }
		public bool Encrypt { get; set; }
		public bool Compress { get; set; }
		public bool CreatePolicyRetrieverEndpoint { get; set; }
		public bool UseSilverlightFaultBehavior { get; set; }
		public Constants.ServerGatewayTypes ServerType { get; set; }

		/// <summary>
		/// The URI scheme that goes with a binding type.
		/// </summary>
		public static string GetUriScheme(WcfServiceBindingType bindingType)
		{
			switch (bindingType)
			{
				case WcfServiceBindingType.NetTcp:
					return Uri.UriSchemeNetTcp;
				case WcfServiceBindingType.HTTPS:
					return Uri.UriSchemeHttps;
				default:
					return Uri.UriSchemeHttp;
			}
		}
	}
}
