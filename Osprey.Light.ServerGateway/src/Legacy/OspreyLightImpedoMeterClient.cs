/*
 * Declares an empty internal class in the legacy gateway namespace; it has no fields or methods,
 * so nothing in it runs.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Osprey.Common;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.ServerGateway.Interfaces;
using ProvoGraphLib;
using ElreLin.Sender;

namespace Osprey.Light.ServerGateway.Legacy
{
    class OspreyLightImpedoMeterClient
    {
    }
}
