using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Tests.Reports
{
    /// <summary>Test data: hands the report the assessment data a test built.</summary>
    internal sealed class ReportingDalDouble : IReportingDal
    {
        /// <summary>
        /// The same data is handed back for any criteria.
        /// </summary>
        private readonly AssessmentReportData _data;
        public ReportingDalDouble(AssessmentReportData data) { _data = data; }
        public AssessmentReportData GetAssessmentReportData(ReportCriteria criteria) => _data;
        /// <summary>
        /// Members no report path in these tests calls throw NotSupportedException, so an
        /// unexpected call fails at once.
        /// </summary>
        public IEnumerable<ReportType> GetReportTypes() => throw new NotSupportedException();
    }

    /// <summary>Test settings: every environment value is unset.</summary>
    internal sealed class ConfigDalDouble : IOspreyConfigDal
    {
        /// <summary>
        /// Every lookup returns the caller's emptyValue, so the report code takes its own defaults
        /// for each environment value.
        /// </summary>
        public T GetEnvironmentValue<T>(string name, T emptyValue = default) => emptyValue;
        public OspreyConfig ListConfig() => throw new NotSupportedException();
        public void UpdateConfig(OspreyConfig config) => throw new NotSupportedException();
        public IEnumerable<OspreyCulture> ListCultures() => throw new NotSupportedException();
        public string ListFleetPassword() => throw new NotSupportedException();
        public string ListEncryptedFleetPassword() => throw new NotSupportedException();
        public GraphNode GetOspreyParameterTree(bool includeMeterTelemetry) => throw new NotSupportedException();
        public void SetEnvironmentValue(string name, object value) => throw new NotSupportedException();
        public string GetDatabaseVersion() => throw new NotSupportedException();
        public string GetDatabaseId() => throw new NotSupportedException();
        public List<DbLinkTableHighWater> GetDbHighwater(string databaseId) => throw new NotSupportedException();
        public void SetDbHighwater(string databaseId, List<DbLinkTableHighWater> highwaterMarks) => throw new NotSupportedException();
        public void SetDbHighwater(string databaseId, string tableName, long highwater) => throw new NotSupportedException();
        public IList<GraphNode> GetAllTelemetryNodes(bool includeMeterTelemetry) => throw new NotSupportedException();
        public IList<GraphNode> GetAllGraphNodes(bool includeMeterTelemetry) => throw new NotSupportedException();
        public Dictionary<int, MonitorParameterType> MonitorParameterTypeLookup => throw new NotSupportedException();
        public bool GetElvolioExportEnabled() => throw new NotSupportedException();
        public bool GetElvolioExportSecondary() => throw new NotSupportedException();
        public string GetElvolioExportPath() => throw new NotSupportedException();
        public int GetElvolioExportMinutes() => throw new NotSupportedException();
        public int GetElvolioExportEventDelayMinutes() => throw new NotSupportedException();
    }
}
