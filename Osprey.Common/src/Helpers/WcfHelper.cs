using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Osprey.Common.Framework.Wcf;
using Osprey.Common.Interfaces.Framework;
using Osprey.Common.Services;

namespace Osprey.Common.Helpers
{
	/// <summary>
	/// Bindings and endpoint addresses built from one IWcfServiceConfig, so that service hosts
	/// (WcfServiceFactory) and clients (WcfClientFactory) agree.
	/// </summary>
	public static class WcfHelper
	{
		/// <summary>
		/// Hosts and clients call this with the same config so both ends get the same security mode
		/// and encoder.
		/// </summary>
		public static Binding CreateBinding(IWcfServiceConfig config)
		{
			Binding binding;
			switch (config.BindingType)
			{
				case WcfServiceBindingType.NetTcp:
					// int.MaxValue lifts the 64 KB default receive limit, and every branch sets
					// it, so large payloads behave alike on each binding.
					binding = new NetTcpBinding(config.Encrypt ? SecurityMode.Transport : SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
					break;
				case WcfServiceBindingType.DuplexHttp:
					binding = new WSDualHttpBinding(config.Encrypt ? WSDualHttpSecurityMode.Message : WSDualHttpSecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
					break;
				case WcfServiceBindingType.HTTPS:
					// HTTPS always uses transport security; Encrypt is not consulted here.
					binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport) { MaxReceivedMessageSize = int.MaxValue };
					break;
				default:
					// Plain HTTP and any unlisted binding type become unsecured basic HTTP.
					binding = new BasicHttpBinding(BasicHttpSecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
					break;
			}

			if (!config.Compress)
				return binding;

			// Compression: the binding's own message encoder is wrapped by the GZip encoder.
			var elements = binding.CreateBindingElements();
			var encoder = elements.Find<MessageEncodingBindingElement>();
			// Replacing the encoder in its own slot keeps the transport element last, as
			// CustomBinding requires.
			elements[elements.IndexOf(encoder)] = new GZipMessageEncodingBindingElement(encoder);
			return new CustomBinding(elements);
		}

		public static EndpointAddress CreateEndpointAddress(IWcfServiceConfig config, Type contractType, EndpointIdentity identity)
		{
			return CreateEndpointAddress(config, GetContractName(contractType), identity);
		}

		/// <summary>
		/// scheme://Host:Port/BaseServiceUri/contractName
		/// </summary>
		public static EndpointAddress CreateEndpointAddress(IWcfServiceConfig config, string contractName, EndpointIdentity identity)
		{
			// Example: BaseServiceUri "svc/" and contract "Alarms" give the path "svc/Alarms"; an
			// empty base gives "Alarms".
			var builder = new UriBuilder(WcfServiceConfig.GetUriScheme(config.BindingType), config.Host)
			{
				Path = string.IsNullOrEmpty(config.BaseServiceUri) ? contractName : config.BaseServiceUri.TrimEnd('/') + "/" + contractName
			};
			// With no Port, the scheme's default port is used.
			if (config.Port.HasValue)
				builder.Port = config.Port.Value;
			return new EndpointAddress(builder.Uri, identity);
		}

		/// <summary>
		/// The Name of the contract's ServiceContract attribute, otherwise the interface name without its leading "I".
		/// </summary>
		public static string GetContractName(Type contractType)
		{
			var attribute = contractType.GetCustomAttributes(typeof(ServiceContractAttribute), true).OfType<ServiceContractAttribute>().FirstOrDefault();
			if (!string.IsNullOrEmpty(attribute?.Name))
				return attribute.Name;
			// Example: the interface "IAlarms" becomes "Alarms"; a class name is used unchanged.
			return contractType.IsInterface && contractType.Name.StartsWith("I") ? contractType.Name.Substring(1) : contractType.Name;
		}
	}
}
