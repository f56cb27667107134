/*
 * Runs reports and lists report types. RunReport resolves an IReportTask from the global MEF
 * container on each call and returns that task's result. GetReportTypes reads through the imported
 * IReportingDal and copies the sequence into a list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Services;

namespace Osprey.Light.Services.Services;

[Export(typeof(ReportService))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class ReportService
{
    [Import(typeof(IReportingDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
    public IReportingDal ReportingDal { get; set; }

    public ReportResult RunReport(ReportCriteria criteria)
    {
        var returnValue = new ReportResult();
        // Resolved at call time, so a missing or duplicated IReportTask export throws here.
        var reportingTask = MefComposer.Instance.Container
            .GetExportedValue<Reports.Interfaces.IReportTask>();
        returnValue = reportingTask.ExecuteWithCriteria(criteria);
        return returnValue;
    }

    public List<ReportType> GetReportTypes()
    {
        return ReportingDal.GetReportTypes().ToList();
    }
}
