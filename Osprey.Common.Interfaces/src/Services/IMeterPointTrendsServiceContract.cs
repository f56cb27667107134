/*
 * Declares a WCF contract for a meter point's trend data: ten-minute samples for named parameters,
 * spans where data exists, graph data as an object or as bytes, range descriptions per table, and
 * the latest date with graph data; it also carries a clipboard call taking image bytes.
 */
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name="MeterPointTrendsService", Namespace="http://www.vendor.example/Osprey/MeterMonitor/1.0.0")]
	public interface IMeterPointTrendsServiceContract
	{
		/// <summary>
		/// paramNames is params only for callers compiling against this interface; on the wire it
		/// is a plain string array.
		/// </summary>
		[OperationContract]
		IEnumerable<TrendDataSample> ListTenMinuteTrendData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, params string[] paramNames);

		[OperationContract]
		IEnumerable<TrendDataAvailableSpan> GetTrendDataAvailableSpans(int meterPointId, DateTime dateFrom, DateTime dateTo);

		[OperationContract]
		GraphData GetGraphData(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber);

		[OperationContract]
		byte[] GetGraphDataBytes(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber );

		[OperationContract]
		void SetGraphImageOnClipboard(byte[] image);

		[OperationContract]
		List<DataRangeDesc> GetDataRangeDesc(MonitorDataStructureType dataStructureType, int meterId, int meterPointId, DateTime startTime, DateTime endTime, string tableName, int period);

		[OperationContract]
		DateTime? GetMaxAvailableGraphDate(string[] tables, int id);
	}

}
