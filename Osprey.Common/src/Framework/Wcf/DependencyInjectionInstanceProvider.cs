/*
 * Supplies WCF service instances from a MEF container. The first export under ServiceType's
 * contract name is used. Otherwise a new ServiceType instance is created and its imports are
 * filled from the container.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Osprey.Common.Framework.Wcf
{
	public class DependencyInjectionInstanceProvider : IInstanceProvider
	{
		public DependencyInjectionInstanceProvider()
		{
			Container = new CompositionContainer(null, true);
		}

		public DependencyInjectionInstanceProvider(CompositionContainer container)
		{
			Container = container;
		}

		public CompositionContainer Container { get; set; }

		/// <summary>
		/// Must be set before any GetInstance call; it selects both the contract name and the type
		/// to construct.
		/// </summary>
		public Type ServiceType { get; set; }

		public object GetInstance(InstanceContext instanceContext, Message message)
		{
			var beforeFileRegistrationProcess = System.ComponentModel.Composition.AttributedModelServices.GetContractName(ServiceType);
			var instance = Container.GetExportedValues<object>(beforeFileRegistrationProcess).FirstOrDefault();

			if (instance == null)
			{
				// Needs a public parameterless constructor. The new instance is not added to the
				// container, so each such call creates another.
				instance = Activator.CreateInstance(ServiceType);
				System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Container, instance);
			}

			return instance;
		}

		public object GetInstance(InstanceContext instanceContext)
		{
			return GetInstance(instanceContext, null);
		}

		public void ReleaseInstance(InstanceContext instanceContext, object instance)
		{
		}
	}
}
