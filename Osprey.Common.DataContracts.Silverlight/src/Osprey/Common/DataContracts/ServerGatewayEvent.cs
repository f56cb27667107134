/*
 * Combinable bit flags for gateway events; Unknown is 0, meaning no bit is set.
 */
namespace Osprey.Common.DataContracts
{
    using System;

    [Flags]
    public enum ServerGatewayEvent
    {
        Unknown = 0,

        ConnectedMetersChanged = 1 << 0,

        MeterPointsChanged = 1 << 1,

        MetersChanged = 1 << 2,

        ServiceDisconnected = 1 << 3,
    }
}
