using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Osprey.Common.Framework;

/// <summary>
///     Class which uses the MEF dependency injection framework to wire in new interface instances
///     into the implementing child instance
/// </summary>
public class DependencyInjectionInstanceProvider
{
    /// <summary>
    ///     Container for our MEF composition
    /// </summary>
    public CompositionContainer Container { get; set; }

    /// <summary>
    ///     The type of the interface which is to be created from the interface
    /// </summary>
    public Type ServiceType { get; set; }

    /// <summary>
    ///     Constructor which builds the MEF container and registers new bindings
    /// </summary>
    public DependencyInjectionInstanceProvider()
    {
        // Create our empty container
        Container = new CompositionContainer(null, isThreadSafe: true);
    }

    /// <summary>
    ///     Constructor which takes an existing composition container
    /// </summary>
    /// <param name="container"></param>
    public DependencyInjectionInstanceProvider(CompositionContainer container)
    {
        Container = container;
    }

    /// <summary>
    /// Construct implementer.
    /// </summary>
    /// <param name="instanceContext"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    public object GetInstance(InstanceContext instanceContext, Message message)
    {
        // Create our instance value
        string contractName = AttributedModelServices.GetContractName(ServiceType);
        // An instance exported from the container is used first. Only when there is none is
        // ServiceType created and its imports filled.
        object? value = Container.GetExportedValues<object>(contractName).FirstOrDefault();

        if (value == null)
        {
            // We want empty constructors.
            value = Activator.CreateInstance(ServiceType);
            AttributedModelServices.SatisfyImportsOnce(Container, value);
        }

        return value;
    }

    /// <summary>
    /// Object constructor overload.
    /// </summary>
    /// <param name="instanceContext"></param>
    /// <returns>Object of defined type.</returns>
    public object GetInstance(InstanceContext instanceContext)
    {
        // No message is used for creating an instance, so null is passed.
        return GetInstance(instanceContext, null!);
    }

    /// <summary>
    /// Release the instance provider.
    /// </summary>
    /// <param name="instanceContext"></param>
    /// <param name="instance"></param>
    public void ReleaseInstance(InstanceContext instanceContext, object instance)
    {
    }
}
