/*
 * Creates a WCF client proxy of type TClient by reflection, using the binding and endpoint address
 * the helper derives from the configuration for the TContract interface.
 */
using System;
using System.ServiceModel;

using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Common.Services
{
    public class WcfClientFactory<TClient, TContract> where TClient : ClientBase<TContract>
        where TContract : class
    {
        public static TClient CreateClient(IWcfServiceConfig config)
        {
            var binding = WcfHelper.CreateBinding(config);
            var endpoint = WcfHelper.CreateEndpointAddress(config, typeof(TContract), null);

            // TClient needs a public constructor that takes these two arguments, or Activator
            // throws.
            return (TClient)Activator.CreateInstance(typeof(TClient), binding, endpoint.Uri.ToString());
        }
    }
}
