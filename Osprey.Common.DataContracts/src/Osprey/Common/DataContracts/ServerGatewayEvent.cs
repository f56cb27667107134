/*
 * Flag bits for gateway changes; for example MetersChanged|ServiceDisconnected is 12, and Unknown
 * is 0.
 */
using System;


namespace Osprey.Common.DataContracts
{
    [Flags]
    public enum ServerGatewayEvent
    {
        Unknown = 0,
        ConnectedMetersChanged = 1,
        MeterPointsChanged = 2,
        MetersChanged = 4,
        ServiceDisconnected = 8
    }
}
