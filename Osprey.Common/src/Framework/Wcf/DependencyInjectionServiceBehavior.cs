/*
 * Hooks a dependency-injection instance provider into a WCF service host, so each endpoint's
 * dispatch runtime asks that one provider for service instances. The provider is built with a
 * supplied MEF CompositionContainer or without one. ApplyDispatchBehavior also tells it the
 * service type. Binding parameters and validation are left unchanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Osprey.Common.Framework.Wcf
{
    public class DependencyInjectionServiceBehavior : IServiceBehavior
    {
        /// <summary>
        /// All endpoints share this one object, so replacing it after dispatch behavior is applied
        /// leaves them on the old provider.
        /// </summary>
        public DependencyInjectionInstanceProvider InstanceProvider { get; set; }

        public DependencyInjectionServiceBehavior() => this.InstanceProvider = new DependencyInjectionInstanceProvider();

        public DependencyInjectionServiceBehavior(CompositionContainer container) => this.InstanceProvider = new DependencyInjectionInstanceProvider(container);

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase channel in serviceHostBase.ChannelDispatchers)
            {
                // Other dispatcher kinds are skipped.
                ChannelDispatcher channelDispatcher = channel as ChannelDispatcher;

                if (channelDispatcher != null)
                {
                    foreach (EndpointDispatcher endpoint in channelDispatcher.Endpoints)
                    {
                        // Repeats the same host-wide type on each pass, harmlessly.
                        this.InstanceProvider.ServiceType = serviceDescription.ServiceType;
                        endpoint.DispatchRuntime.InstanceProvider = this.InstanceProvider;
                    }
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
