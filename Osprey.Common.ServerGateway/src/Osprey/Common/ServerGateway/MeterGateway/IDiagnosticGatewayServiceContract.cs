namespace Osprey.Common.ServerGateway.MeterGateway
{
    /// <summary>
    /// The contract a meter serves on a diagnostic session (a meter that logged in as
    /// DiagnosticClientType); OspreyMeterClient.TryGetServiceContract falls back to it.
    /// </summary>
    public interface IDiagnosticGatewayServiceContract
    {
    }
}
