using System;
using System.ComponentModel.Composition.Hosting;
using System.ServiceModel;
using Osprey.Common.Framework.Wcf;

namespace Osprey.Common.Services
{
	/// <summary>
	/// Service host whose service instances come from the MEF container (or are created and have
	/// their imports satisfied from it), through DependencyInjectionServiceBehavior.
	/// </summary>
	public class WcfServiceHost : ServiceHost
	{
		public WcfServiceHost(CompositionContainer container, Type serviceType, params Uri[] baseAddresses)
			: base(serviceType, baseAddresses)
		{
			Container = container;
		}

		public CompositionContainer Container { get; }

		protected override void OnOpening()
		{
			Description.Behaviors.Add(new DependencyInjectionServiceBehavior(Container));
			base.OnOpening();
		}
	}
}
