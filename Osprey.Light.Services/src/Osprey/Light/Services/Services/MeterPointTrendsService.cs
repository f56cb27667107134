/*
 * Exposes meter-point trend queries by passing each call straight to an IMeterPointTrendsDal that
 * MEF sets through the imported property. Graph data can also be returned as bytes.
 * GetGraphDataBytes fetches the same GraphData that GetGraphData returns and hands it to the
 * static GzipJsonStreamSerialize, which writes it as gzip-compressed JSON. The NonShared policy
 * gives every export request its own service instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.ServerGateway;
using Osprey.Light.ServerGateway;

namespace Osprey.Light.Services.Services
{
    [Export(typeof(MeterPointTrendsService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointTrendsService
    {
        /// <summary>
        /// Null until MEF composes the part, so every instance method needs composition to have run
        /// first.
        /// </summary>
        [Import(typeof(IMeterPointTrendsDal))]
        public IMeterPointTrendsDal MeterPointTrendsDal { get; set; }

        public List<TrendDataSample> ListTenMinuteTrendData(int meterPointId, DateTime periodStartUtc,
            DateTime periodEndUtc, params string[] paramNames)
        {
            return MeterPointTrendsDal.ListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNames);
        }

        public List<TrendDataAvailableSpan> GetTrendDataAvailableSpans(int meterPointId, DateTime dateFrom, DateTime dateTo)
        {
            return MeterPointTrendsDal.GetTrendDataAvailableSpans(meterPointId, dateFrom, dateTo);
        }

        public GraphData GetGraphData(int meterId, int meterPointId, GraphNode leaveNode, DateRange dateRange,
            TrendPeriod trendPeriod, int period, decimal harmonicNumber)
        {
            return MeterPointTrendsDal.GetGraphData(meterId, meterPointId, leaveNode, dateRange, trendPeriod, period,
                harmonicNumber);
        }

        /// <summary>
        /// Serializes with default JsonSerializer settings directly into the compressor, so no
        /// intermediate JSON string is built; null data produces the JSON literal null.
        /// </summary>
        public static byte[] GzipJsonStreamSerialize(object data)
        {
            using (var ms = new MemoryStream())
            {
                // The inner using block must close before ToArray. Disposing the GZipStream writes
                // its final compressed block and gzip footer, and without that the returned bytes
                // would be truncated.
                using (var gzip = new GZipStream(ms, CompressionLevel.Optimal))
                using (var writer = new StreamWriter(gzip))
                using (var jsonWriter = new JsonTextWriter(writer))
                {
                    var ser = new JsonSerializer();
                    ser.Serialize(jsonWriter, data);
                    jsonWriter.Flush();
                }

                // The GZipStream has already closed the MemoryStream here, but ToArray still
                // returns the contents of a closed MemoryStream.
                return ms.ToArray();
            }
        }

        public byte[] GetGraphDataBytes(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange,
            TrendPeriod trendPeriod, int period, decimal harmonicNumber)
        {
            GraphData returnValue = MeterPointTrendsDal.GetGraphData(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber);
            return GzipJsonStreamSerialize(returnValue);
        }

        public List<DataRangeDesc> GetDataRangeDesc(MonitorDataStructureType dataStructureType, int meterId, int meterPointId, DateTime startTime,
            DateTime endTime, string tableName, int period)
        {
            return MeterPointTrendsDal.GetDataRangeDesc(dataStructureType, meterId, meterPointId, startTime, endTime,
                tableName, period);
        }

        public DateTime? GetMaxAvailableGraphDate(string[] tables, int id)
        {
            return MeterPointTrendsDal.GetMaxAvailableGraphDate(tables, id);
        }
    }
}
