/*
 * Creates an OspreyLightLogger for the given namespace and ignores the state argument.
 */
using Osprey.Common;

namespace Osprey.Light.Services.Services;

public class OspreyLightLogFactory : IOspreyLogFactory
{
    public IOspreyLogger<T> CreateLogger<T>(OspreyLogNamespaces logNamespace, object state) where T : struct
    {
        return new OspreyLightLogger<T>(logNamespace);
    }
}
