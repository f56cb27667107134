/*
 * Lazily yields the meter client matching a serial from the data clients and then from the
 * diagnostic clients, giving zero, one or two results.
 */
using System.Collections.Generic;
using Osprey.Common.ServerGateway.Interfaces;

namespace Osprey.Common.ServerGateway
{
    public abstract partial class ServerGatewayBase
    {
        #region EnumerableObjects

        private IEnumerable<IMeterClient> Meters(string metSerial)
        {
            IMeterClient foundClient;
            if (this.TryGetMeterClientByMeterSerial(this.DataClients, metSerial, out foundClient))
            {
                yield return foundClient;
            }
            // Iterator code is deferred, so this second lookup runs only when enumeration
            // continues past the first result.
            if (this.TryGetMeterClientByMeterSerial(this.DiagnosticClients, metSerial, out foundClient))
            {
                yield return foundClient;
            }
        }

        #endregion
    }
}
