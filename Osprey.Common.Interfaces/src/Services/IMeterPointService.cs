/*
 * Adds a settable meter-points data-access property and GetOnlineMeterPointIds, neither exposed
 * over WCF, to the meter-point contract.
 */
using System.Collections.Generic;
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Common.Interfaces.Services
{
    public interface IMeterPointService : IMeterPointServiceContract
    {
        IMeterPointsDal MeterPointsDal { get; set; }
        List<int> GetOnlineMeterPointIds();
    }
}
