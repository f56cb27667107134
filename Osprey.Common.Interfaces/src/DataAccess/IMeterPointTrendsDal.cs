using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the MeterPointTrends class
    /// </summary>
    public interface IMeterPointTrendsDal
    {
        /// <summary>
        /// Lists all 10-minute trend data for the specified meter point in the specified time period
        /// </summary>
        /// <param name="meterPointId">The id of the meter point</param>
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <param name="paramNames">List of database column names which to export</param>
        /// <returns>A list of trend data</returns>
        List<TrendDataSample> ListTenMinuteTrendData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, params string[] paramNames);

        /// <summary>
        /// Gets the spans for which data is available
        /// </summary>
        /// <param name="meterPointId">The id of the meter point under consideration</param>
        /// <param name="dateFrom">The period over which the data is required - start date</param>
        /// <param name="dateTo">The period over which the data is required - end date</param>
        /// <returns>A trend data available span</returns>
        List<TrendDataAvailableSpan> GetTrendDataAvailableSpans(int meterPointId, DateTime dateFrom, DateTime dateTo);

        /// <summary>
        /// Gets graph data for specified graph node within time window
        /// </summary>
        /// <param name="meterId">A meter id for which to get data</param>
        /// <param name="meterPointId">A meter point id for which to get the data</param>
        /// <param name="leaveNode">Graph leave node to get the graph for</param>
        /// <param name="dateRange">Date range for which to get the data</param>
        /// <param name="trendPeriod">Resolution period</param>
        /// <param name="period">Period to use in generated graph</param>
        /// <param name="harmonicNumber">Used only for harmonic/interharmonic trends.</param>
        /// <returns></returns>
        GraphData GetGraphData(int meterId, int meterPointId, GraphNode leaveNode, DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber);

        /// <summary>
        /// Gets Date ranges for given data
        /// </summary>
        /// <param name="dataStructureType">Type of data structure</param>
        /// <param name="meterId">A meter id for which to get data</param>
        /// <param name="meterPointId">A meter point id for which to get the data</param>
        /// <param name="startTime">Start date for which to get missing data records</param>
        /// <param name="endTime">End date for which to get missing data records</param>
        /// <param name="tableName">Table name to get date ranges for</param>
        /// <param name="period">Period in milliseconds to round start and end date up to</param>
        /// <returns>Date ranges missing from data set</returns>
        List<DataRangeDesc> GetDataRangeDesc(MonitorDataStructureType dataStructureType, int meterId, int meterPointId, DateTime startTime, DateTime endTime, string tableName, int period);

        /// <summary>
        /// Gets Available graph analysis functions
        /// </summary>
        /// <returns>List of available graph analysis functions</returns>
        List<GraphAnalysisFunction> GetAnalysisFunctions();

        /// <summary>
        /// Calculates graph based on provided parameters
        /// </summary>
        /// <param name="function">Graph analysis function</param>
        /// <param name="meterId">A meter id for which to get data</param>
        /// <param name="meterPointId">A meter point id for which to get the data</param>
        /// <param name="dateRange">Date range</param>
        /// <param name="trendPeriod">Trend period</param>
        /// <param name="period">Analysis window period</param>
        /// <returns>Calculated graph data</returns>
        GraphData CalculateGraph(GraphAnalysisFunction function, int meterId, int meterPointId, DateRange dateRange, TrendPeriod trendPeriod, int period);

        /// <summary>
        /// Gets max available date (timestamps) for selected tables and ids
        /// </summary>
        /// <param name="tables">List of database tables to look in</param>
        /// <param name="id">Meter ID or meter point ID</param>
        /// <returns>Max available graph date for all selected tables</returns>
        DateTime? GetMaxAvailableGraphDate(string[] tables, int id);
    }
}
