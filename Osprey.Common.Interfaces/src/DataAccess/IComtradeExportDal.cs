/*
 * Declares exporting one meter point's data over a date range to a named file.
 */
using Osprey.Common.Interfaces.Services;
using System;

namespace Osprey.Common.Interfaces.DataAccess
{
  public interface IComtradeExportDal
  {
    /// <summary>
    /// Phasors, waves and cycles are each exported unless the caller passes false.
    /// </summary>
    void ExportComtrade(string fileFullName, int meterPointId, DateTime fromDate, DateTime toDate, bool exportPhasors = true, bool exportWaves = true, bool exportCycles = true, ICancellation token = default, IProgressIndicator progressIndicator = default);

  }
}
