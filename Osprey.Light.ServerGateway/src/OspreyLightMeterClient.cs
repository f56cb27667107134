/*
 * Subclasses OspreyMeterClient without adding members, and its constructor only calls the
 * parameterless base constructor.
 */
using Osprey.Common.ServerGateway;

namespace Osprey.Light.ServerGateway
{
    public class OspreyLightMeterClient : OspreyMeterClient
    {
        public OspreyLightMeterClient() : base()
        {
        }
    }
}
