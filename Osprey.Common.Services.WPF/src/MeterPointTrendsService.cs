namespace Osprey.Common.Services.WPF.OspreyLightServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/Osprey/MeterMonitor/1.0.0", ConfigurationName="OspreyLightServiceReference.MeterPointTrendsService")]
    public interface MeterPointTrendsService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/ListTenMinuteT" +
            "rendData", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/ListTenMinuteT" +
            "rendDataResponse")]
        Osprey.Common.DataContracts.TrendDataSample[] ListTenMinuteTrendData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string[] paramNames);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/ListTenMinuteT" +
            "rendData", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/ListTenMinuteT" +
            "rendDataResponse")]
        System.IAsyncResult BeginListTenMinuteTrendData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string[] paramNames, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.TrendDataSample[] EndListTenMinuteTrendData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetTrendDataAvai" +
            "lableSpans", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetTrendDataAvai" +
            "lableSpansResponse")]
        Osprey.Common.DataContracts.TrendDataAvailableSpan[] GetTrendDataAvailableSpans(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetTrendDataAvai" +
            "lableSpans", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetTrendDataAvai" +
            "lableSpansResponse")]
        System.IAsyncResult BeginGetTrendDataAvailableSpans(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState);

        Osprey.Common.DataContracts.TrendDataAvailableSpan[] EndGetTrendDataAvailableSpans(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphData", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDataResp" +
            "onse")]
        Osprey.Common.DataContracts.GraphData GetGraphData(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphData", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDataResp" +
            "onse")]
        System.IAsyncResult BeginGetGraphData(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.GraphData EndGetGraphData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDataBytes" +
            "", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDataBytes" +
            "Response")]
        byte[] GetGraphDataBytes(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDataBytes" +
            "", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetGraphDataBytes" +
            "Response")]
        System.IAsyncResult BeginGetGraphDataBytes(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState);

        byte[] EndGetGraphDataBytes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/SetGraphImageO" +
            "nClipboard", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/SetGraphImageO" +
            "nClipboardResponse")]
        void SetGraphImageOnClipboard(byte[] image);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/SetGraphImageO" +
            "nClipboard", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/SetGraphImageO" +
            "nClipboardResponse")]
        System.IAsyncResult BeginSetGraphImageOnClipboard(byte[] image, System.AsyncCallback callback, object asyncState);

        void EndSetGraphImageOnClipboard(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetDataRangeDesc", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetDataRangeDe" +
            "scResponse")]
        Osprey.Common.DataContracts.DataRangeDesc[] GetDataRangeDesc(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetDataRangeDesc", ReplyAction="http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetDataRangeDe" +
            "scResponse")]
        System.IAsyncResult BeginGetDataRangeDesc(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.DataRangeDesc[] EndGetDataRangeDesc(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetMaxAvaila" +
            "bleGraphDate", ReplyAction = "http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetMaxAvaila" +
            "bleGraphDateResponse")]
        System.Nullable<System.DateTime> GetMaxAvailableGraphDate(string[] tables, int id);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetMaxAvaila" +
            "bleGraphDate", ReplyAction = "http://www.vendor.example/Osprey/MeterMonitor/1.0.0/MeterPointTrendsService/GetMaxAvaila" +
            "bleGraphDateResponse")]
        System.IAsyncResult BeginGetMaxAvailableGraphDate(string[] tables, int id, System.AsyncCallback callback, object asyncState);

        System.Nullable<System.DateTime> EndGetMaxAvailableGraphDate(System.IAsyncResult result);
    }
}
