using System.Collections.Generic;
using System.ServiceModel;
using Osprey.Common.DataContracts.Reporting;

namespace Osprey.Common.Interfaces.Services
{
   /// <summary>
   /// Represents the service used by UI clients to 
   /// access shared reporting functionality.
   /// </summary>
   [ServiceContract(Namespace = "http://www.meteringvendor.example/Osprey/MeterPoint/1.0.3", Name = "ReportService")]
   public interface IReportServiceContract
   {
      /// <summary>
      /// Run a Report
      /// </summary>
      /// <param name="reportCriteria">
      /// Set of Criteria containing all the config data
      /// required to generate a report.
      /// </param>
      /// <returns>
      /// Object returned from the report when it is run.
      /// </returns>
      [OperationContract]
      ReportResult RunReport(ReportCriteria reportCriteria);

      /// <summary>
      /// Get a list of available reports
      /// </summary>
      /// <returns>List of available reports</returns>
      [OperationContract]
      List<ReportType> GetReportTypes();
   }
}
