/*
 * Finds meter clients for a meter serial by checking the data clients and then the diagnostic
 * clients, yielding each match lazily.
 */
#region
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using NLog;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using Osprey.Common.ServerGateway.Interfaces;
using Timer = System.Timers.Timer;
#endregion

namespace Osprey.Common.ServerGateway
{
    public abstract partial class ServerGatewayBase
    {
        #region Methods
        private IEnumerable<IMeterClient> FindMeterClientByMeterSerial(long meterSerial)
        {
            // Yields zero, one or two clients, with the data match first; no lookup runs until the
            // sequence is enumerated.
            if (TryGetMeterClientByMeterSerial(DataClients, meterSerial, out var result)) yield return result;
            if (TryGetMeterClientByMeterSerial(DiagnosticClients, meterSerial, out result)) yield return result;
        }
        #endregion Methods
    }
}
