using Osprey.Common.Interfaces.Services;
using System;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// PQDif Export interface
    /// </summary>
    public interface IPQDifExportDal
    {
        /// <summary>
        /// Exports PQDif V1 files to XML format
        /// </summary>
        /// <param name="fileFullName">Full file name of a file to export XML to</param>
        /// <param name="meterPointId">Meter Point ID</param>
        /// <param name="progressIndicator">Progress indicator</param>
        void ExportPQDif(string fileFullName, int meterPointId, IProgressIndicator progressIndicator = null);
        
        /// <summary>
        /// Exports PQDif V2 files to XML format
        /// </summary>
        /// <param name="fileFullName">Full file name of a file to export XML to</param>
        /// <param name="meterPointId">Meter Point ID</param>
        /// <param name="segId">Segment ID within meter point to export data for</param>
        /// <param name="progressIndicator">Progress indicator</param>
        void ExportPQDif(string fileFullName, int meterPointId, int? segId, IProgressIndicator progressIndicator = null);

        /// <summary>
        /// Exports PQDif V3 files to XML format
        /// </summary>
        /// <param name="fileFullName">Full file name of a file to export XML to</param>
        /// <param name="meterPointId">Meter Point ID</param>
        /// <param name="fromDate">Start of the period to export</param>
        /// <param name="toDate">End of the period to export</param>
        /// <param name="progressIndicator">Progress indicator</param>
        void ExportPQDif(string fileFullName, int meterPointId, DateTime? fromDate, DateTime? toDate, IProgressIndicator progressIndicator = null);
    }
}
