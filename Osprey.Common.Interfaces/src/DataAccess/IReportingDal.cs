/*
 * Declares reporting data access: assessment report data for given criteria, plus the available
 * report types.
 */
using System.Collections.Generic;
using Osprey.Common.DataContracts.Reporting;

namespace Osprey.Common.Interfaces.DataAccess
{
    public interface IReportingDal
    {
        AssessmentReportData GetAssessmentReportData(ReportCriteria criteria);
        IEnumerable<ReportType> GetReportTypes();
    }
}
