/*
 * Builds and configures a WcfServiceHost for TService from an IWcfServiceConfig, handing the host
 * the composition container. CreateHost creates the host at a base address made of scheme, host
 * and port, and adds metadata and debug behaviors. It then adds an optional policy retriever
 * endpoint, one endpoint per service contract interface, and a mex endpoint. Last, it keeps
 * exception details out of faults and lifts the object graph limit. All of this edits the host
 * description, so it has to happen before the host is opened.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Osprey.Common.Framework.Wcf;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.Framework;
using Osprey.Common.Interfaces.Services;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Osprey.Common.Services
{
    public static class WcfServiceFactory<TService> where TService : class, new()
    {
        #region Service Host Initialization

        public static WcfServiceHost CreateHost(CompositionContainer container, IWcfServiceConfig hostConfig)
        {
            var host = CreateServiceHost(container, hostConfig);
            InitializeHost(host, hostConfig);
            InitializeServiceEndpoints(host, hostConfig);

            // Find returns null if no ServiceBehaviorAttribute is in the description; the defaults
            // are then left alone.
            var serviceBehavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            if (serviceBehavior != null)
            {
                // int.MaxValue removes the practical cap on how many objects one message may
                // serialize.
                serviceBehavior.MaxItemsInObjectGraph = int.MaxValue;
                serviceBehavior.IncludeExceptionDetailInFaults = false;
            }

            return host;
        }

        private static void InitializeHost(ServiceHostBase host, IWcfServiceConfig serviceConfig)
        {
            InitializeServiceMetadataBehavior(host, serviceConfig);
            InitializeServiceDebugBehavior(host);
        }

        private static WcfServiceHost CreateServiceHost(CompositionContainer container, IWcfServiceConfig serviceConfig)
        {
            var serviceType = typeof(TService);
            var serviceBaseAddress = new[] { new Uri(string.Format("{0}://{1}:{2}", WcfServiceConfig.GetUriScheme(serviceConfig.BindingType), serviceConfig.Host, serviceConfig.Port)) };

            return new WcfServiceHost(container, serviceType, serviceBaseAddress);
        }

        private static void InitializeServiceMetadataBehavior(ServiceHostBase host, IWcfServiceConfig serviceConfig)
        {
            var serviceMetadataBehavior = new ServiceMetadataBehavior();

            if (serviceConfig.BindingType == WcfServiceBindingType.HTTP ||
                serviceConfig.BindingType == WcfServiceBindingType.HTTPS)
            {
                // The URL is always built with the http scheme, even for HTTPS, at
                // host:port/BaseServiceUri/MexUri. For any other binding type the behavior is
                // still added, with HTTP GET left off.
                serviceMetadataBehavior.HttpGetUrl =
                    new Uri(string.Format("http://{0}:{1}/{2}/{3}", serviceConfig.Host, serviceConfig.Port, serviceConfig.BaseServiceUri, serviceConfig.MexUri));
                serviceMetadataBehavior.HttpGetEnabled = true;
            }

            host.Description.Behaviors.Add(serviceMetadataBehavior);
        }

        private static void InitializeServiceDebugBehavior(ServiceHostBase host)
        {
            // An existing debug behavior is reused because the behaviors collection is keyed by
            // type, and adding a second one of the same type throws.
            var serviceDebugBehavior = host.Description.Behaviors.Where(behavior => behavior.GetType() == typeof(ServiceDebugBehavior)).FirstOrDefault();
            if (serviceDebugBehavior == null)
            {
                serviceDebugBehavior = new ServiceDebugBehavior
                                           {
                                               IncludeExceptionDetailInFaults = false
                                           };

                host.Description.Behaviors.Add(serviceDebugBehavior);
            }
            else
            {
                ((ServiceDebugBehavior) serviceDebugBehavior).IncludeExceptionDetailInFaults = false;
            }
        }

        /// <summary>
        /// This throws unless the binding type is HTTP or HTTPS.
        /// </summary>
        public static void InitializePolicyRetrieverEndpoint(ServiceHost host, IWcfServiceConfig serviceConfig)
        {
            if (serviceConfig.BindingType == WcfServiceBindingType.HTTP ||
                serviceConfig.BindingType == WcfServiceBindingType.HTTPS)
            {
                // The first WebHttpBinding endpoint is reused if there is one. Otherwise an
                // IPolicyRetriever endpoint is added at the base address, since its relative
                // address is empty.
                var webServices = host.Description.Endpoints.Where(a => a.Binding is WebHttpBinding).FirstOrDefault();

                if (webServices == null)
                {
                    webServices = host.AddServiceEndpoint(typeof (IPolicyRetriever), new WebHttpBinding(), string.Empty);
                }

                // WebHttpBehavior makes the endpoint answer plain web requests rather than SOAP
                // messages.
                webServices.Behaviors.Add(new WebHttpBehavior());
            }
            else
            {
                throw new Exception("Creation of a policy retriever endpoint is only possible on an HTTP binding.");
            }
        }

        private static void InitializeServiceEndpoints(ServiceHost host, IWcfServiceConfig serviceConfig)
        {
            // This runs before the contract endpoints are added, so the WebHttpBinding lookup only
            // sees endpoints already in the description.
            if (serviceConfig.CreatePolicyRetrieverEndpoint)
            {
                // Adding a policy retriever if configured to do so.
                InitializePolicyRetrieverEndpoint(host, serviceConfig);
            }

            // Obtains the service contract interfaces that must be hosted.
            var contractTypes = from contractInterface in typeof(TService).GetInterfaces()
                          where contractInterface.IsInterface &&
                                contractInterface.GetCustomAttributes(true).Any(a => a is ServiceContractAttribute) &&
                                contractInterface.Name.StartsWith("I")
                          select contractInterface;

            // This one binding instance is shared by every contract endpoint and by the mex
            // endpoint, which sits at the relative address "mex" under the base address.
            var binding = WcfHelper.CreateBinding(serviceConfig);
            foreach (var contractType in contractTypes)
            {
                var contractName = WcfHelper.GetContractName(contractType);

                // The absolute address comes from the configuration and the contract name that
                // WcfHelper derives.
                var serviceEndpoint = host.AddServiceEndpoint(contractType, binding, WcfHelper.CreateEndpointAddress(serviceConfig, contractName, null).Uri);

                // The Silverlight fault behavior is added only on HTTP or HTTPS, and only when the
                // configuration asks for it.
                if ((serviceConfig.BindingType == WcfServiceBindingType.HTTP ||
                     serviceConfig.BindingType == WcfServiceBindingType.HTTPS) &&
                    serviceConfig.UseSilverlightFaultBehavior)
                {
                    serviceEndpoint.Behaviors.Add(new SilverlightFaultBehavior());
                }
            }

            // Creates the mex endpoint.
            host.AddServiceEndpoint("IMetadataExchange", binding, "mex");
        }
        #endregion
    }
}
