using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Contract for managing an instrument's meter points; IMeterGatewayServiceContract derives from it.
    /// The meter-point operations the server calls are declared on IMeterGatewayServiceContract itself.
    /// </summary>
    [ServiceContract]
    public interface IMeterPointManagementContract
    {
    }
}
