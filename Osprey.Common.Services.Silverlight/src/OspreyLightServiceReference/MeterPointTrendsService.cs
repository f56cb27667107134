namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.metering.example/Osprey/MeterMonitor/1.0.0", ConfigurationName="OspreyLightServiceReference.MeterPointTrendsService")]
    public interface MeterPointTrendsService {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/ListTenMinut" +
            "eTrendData", ReplyAction="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/ListTenMinut" +
            "eTrendDataResponse")]
        System.IAsyncResult BeginListTenMinuteTrendData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.Collections.Generic.List<string> paramNames, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataSample> EndListTenMinuteTrendData(System.IAsyncResult result);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetTrendDataA" +
            "vailableSpans", ReplyAction="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetTrendDataA" +
            "vailableSpansResponse")]
        System.IAsyncResult BeginGetTrendDataAvailableSpans(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataAvailableSpan> EndGetTrendDataAvailableSpans(System.IAsyncResult result);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphData" +
            "", ReplyAction="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphData" +
            "Response")]
        System.IAsyncResult BeginGetGraphData(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState);
        Osprey.Common.DataContracts.GraphData EndGetGraphData(System.IAsyncResult result);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDa" +
            "taBytes", ReplyAction="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDa" +
            "taBytesResponse")]
        System.IAsyncResult BeginGetGraphDataBytes(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState);
        byte[] EndGetGraphDataBytes(System.IAsyncResult result);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/SetGraphImag" +
            "eOnClipboard", ReplyAction="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/SetGraphImag" +
            "eOnClipboardResponse")]
        System.IAsyncResult BeginSetGraphImageOnClipboard(byte[] image, System.AsyncCallback callback, object asyncState);
        void EndSetGraphImageOnClipboard(System.IAsyncResult result);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetDataRange" +
            "Desc", ReplyAction="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetDataRange" +
            "DescResponse")]
        System.IAsyncResult BeginGetDataRangeDesc(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period, System.AsyncCallback callback, object asyncState);
        System.Collections.Generic.List<DataRangeDesc> EndGetDataRangeDesc(System.IAsyncResult result);
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetMaxAvail" +
            "ableGraphDate", ReplyAction="http://www.metering.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetMaxAvail" +
            "ableGraphDateResponse")]
        System.IAsyncResult BeginGetMaxAvailableGraphDate(System.Collections.Generic.List<string> tables, int id, System.AsyncCallback callback, object asyncState);
        System.Nullable<System.DateTime> EndGetMaxAvailableGraphDate(System.IAsyncResult result);
    }
}
