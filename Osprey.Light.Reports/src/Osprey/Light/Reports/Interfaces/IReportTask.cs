using Osprey.Common.DataContracts.Reporting;

namespace Osprey.Light.Reports.Interfaces
{
    /// <summary>
    /// A report run by the server: Osprey.Light.Services ReportService resolves it through MEF and runs it with the client's criteria.
    /// </summary>
    public interface IReportTask
    {
        ReportResult ExecuteWithCriteria(ReportCriteria criteria);
    }
}
