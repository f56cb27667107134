namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.meters.example/Osprey/MeterPoint/1.0.3", ConfigurationName="OspreyLightServiceReference.MeterPointService")]
    public interface MeterPointService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointsResponse")]
        Osprey.Common.DataContracts.MeterPoint[] GetMeterPoints();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointsResponse")]
        System.IAsyncResult BeginGetMeterPoints(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPoint[] EndGetMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ListSegments", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ListSegmentsResponse")]
        Osprey.Common.DataContracts.DataSegment[] ListSegments(Osprey.Common.DataContracts.DataSource source, int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ListSegments", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ListSegmentsResponse")]
        System.IAsyncResult BeginListSegments(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.DataSegment[] EndListSegments(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDataDateRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDataDateRangeResponse")]
        Osprey.Common.DataContracts.DateRange GetDataDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDataDateRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDataDateRangeResponse")]
        System.IAsyncResult BeginGetDataDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.DateRange EndGetDataDateRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointTopologies", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointTopologiesResponse")]
        Osprey.Common.DataContracts.MeterPointTopology[] GetMeterPointTopologies();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointTopologies", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointTopologiesResponse")]
        System.IAsyncResult BeginGetMeterPointTopologies(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPointTopology[] EndGetMeterPointTopologies(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPointData", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPointDataResponse")]
        void MergeMeterPointData(int meterPointId1, int meterPointId2);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPointData", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPointDataResponse")]
        System.IAsyncResult BeginMergeMeterPointData(int meterPointId1, int meterPointId2, System.AsyncCallback callback, object asyncState);
        
        void EndMergeMeterPointData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForSingle" +
            "MeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForSingle" +
            "MeterPointResponse")]
        void DeleteEverythingForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForSingle" +
            "MeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForSingle" +
            "MeterPointResponse")]
        System.IAsyncResult BeginDeleteEverythingForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteEverythingForSingleMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPointsResponse")]
        void DeleteDataForAllMeterPoints(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPointsResponse")]
        System.IAsyncResult BeginDeleteDataForAllMeterPoints(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForAllMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPointResponse")]
        void DeleteDataForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPointResponse")]
        System.IAsyncResult BeginDeleteDataForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForSingleMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPointsForDateRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPointsForDateRangeResponse")]
        void DeleteDataForAllMeterPointsForDateRange(System.DateTime periodStart, System.DateTime periodEnd);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPointsForDateRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForAllMeterPointsForDateRangeResponse")]
        System.IAsyncResult BeginDeleteDataForAllMeterPointsForDateRange(System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForAllMeterPointsForDateRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForAllMeterP" +
            "ointsOnInstrument", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForAllMeterP" +
            "ointsOnInstrumentResponse")]
        void DeleteEverythingForAllMeterPointsOnInstrument(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForAllMeterP" +
            "ointsOnInstrument", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythingForAllMeterP" +
            "ointsOnInstrumentResponse")]
        System.IAsyncResult BeginDeleteEverythingForAllMeterPointsOnInstrument(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteEverythingForAllMeterPointsOnInstrument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPoin" +
            "tForDateRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPoin" +
            "tForDateRangeResponse")]
        void DeleteDataForSingleMeterPointForDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.DateTime periodStart, System.DateTime periodEnd);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPoin" +
            "tForDateRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSingleMeterPoin" +
            "tForDateRangeResponse")]
        System.IAsyncResult BeginDeleteDataForSingleMeterPointForDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForSingleMeterPointForDateRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SetInstrumentTime", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SetInstrumentTimeResponse")]
        void SetInstrumentTime(Osprey.Common.DataContracts.Meter meter, bool overrideValidTime);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SetInstrumentTime", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SetInstrumentTimeResponse")]
        System.IAsyncResult BeginSetInstrumentTime(Osprey.Common.DataContracts.Meter meter, bool overrideValidTime, System.AsyncCallback callback, object asyncState);
        
        void EndSetInstrumentTime(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToTxt", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToTxtResponse")]
        void ExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToTxt", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToTxtResponse")]
        System.IAsyncResult BeginExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataToTxt(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToTxt", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToTxtResponse")]
        void ExportMeterPointDataByRangeToTxt(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool isXml, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToTxt", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToTxtResponse")]
        System.IAsyncResult BeginExportMeterPointDataByRangeToTxt(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool isXml, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataByRangeToTxt(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToP" +
            "QDif", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToP" +
            "QDifResponse")]
        void ExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToP" +
            "QDif", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToP" +
            "QDifResponse")]
        System.IAsyncResult BeginExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataToPQDif(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToPQDif", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToPQDifResponse")]
        void ExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToPQDif", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataByRang" +
            "eToPQDifResponse")]
        System.IAsyncResult BeginExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataByRangeToPQDif(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportAllDataToDbTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportAllDataToDbTransferResponse")]
        void ExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportAllDataToDbTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportAllDataToDbTransferResponse")]
        System.IAsyncResult BeginExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState);
        
        void EndExportAllDataToDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToD" +
            "bTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToD" +
            "bTransferResponse")]
        void ExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, bool exportMeterKeys);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToD" +
            "bTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointDataToD" +
            "bTransferResponse")]
        System.IAsyncResult BeginExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataToDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointRangeD" +
            "ataToDbTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointRangeD" +
            "ataToDbTransferResponse")]
        void ExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, bool exportMeterKeys);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointRangeD" +
            "ataToDbTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPointRangeD" +
            "ataToDbTransferResponse")]
        System.IAsyncResult BeginExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointRangeDataToDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ImportMeterPointDataFro" +
            "mDbTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ImportMeterPointDataFro" +
            "mDbTransferResponse")]
        void ImportMeterPointDataFromDbTransfer(string filename, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ImportMeterPointDataFro" +
            "mDbTransfer", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ImportMeterPointDataFro" +
            "mDbTransferResponse")]
        System.IAsyncResult BeginImportMeterPointDataFromDbTransfer(string filename, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndImportMeterPointDataFromDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DiscoverMeters", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DiscoverMetersResponse")]
        void DiscoverMeters(Constants.ServerGatewayTypes serverType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DiscoverMeters", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DiscoverMetersResponse")]
        System.IAsyncResult BeginDiscoverMeters(Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState);
        
        void EndDiscoverMeters(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/Connect", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectResponse")]
        void Connect(Osprey.Common.DataContracts.Meter meter, Constants.ServerGatewayTypes serverType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/Connect", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectResponse")]
        System.IAsyncResult BeginConnect(Osprey.Common.DataContracts.Meter meter, Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState);
        
        void EndConnect(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectAll", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectAllResponse")]
        void ConnectAll(bool autoOnly);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectAll", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectAllResponse")]
        System.IAsyncResult BeginConnectAll(bool autoOnly, System.AsyncCallback callback, object asyncState);
        
        void EndConnectAll(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SendAvailability", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SendAvailabilityResponse")]
        void SendAvailability(string iPAddress, bool disconnectExisting, Constants.ServerGatewayTypes serverType, int port);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SendAvailability", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/SendAvailabilityResponse")]
        System.IAsyncResult BeginSendAvailability(string iPAddress, bool disconnectExisting, Constants.ServerGatewayTypes serverType, int port, System.AsyncCallback callback, object asyncState);
        
        void EndSendAvailability(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/Disconnect", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DisconnectResponse")]
        void Disconnect(Osprey.Common.DataContracts.Meter meter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/Disconnect", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DisconnectResponse")]
        System.IAsyncResult BeginDisconnect(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState);
        
        void EndDisconnect(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/CreateMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/CreateMeterPointResponse")]
        int CreateMeterPoint(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, int meterIndex);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/CreateMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/CreateMeterPointResponse")]
        System.IAsyncResult BeginCreateMeterPoint(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, int meterIndex, System.AsyncCallback callback, object asyncState);
        
        int EndCreateMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointConfig", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointConfigResponse")]
        void UpdateMeterPointConfig(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointConfig", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointConfigResponse")]
        System.IAsyncResult BeginUpdateMeterPointConfig(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterPointConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/AttachMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/AttachMeterPointResponse")]
        void AttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/AttachMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/AttachMeterPointResponse")]
        System.IAsyncResult BeginAttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex, System.AsyncCallback callback, object asyncState);
        
        void EndAttachMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DetachMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DetachMeterPointResponse")]
        void DetachMeterPoint(string meterPointName, int serviceProviderId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DetachMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DetachMeterPointResponse")]
        System.IAsyncResult BeginDetachMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState);
        
        void EndDetachMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointResponse")]
        Osprey.Common.DataContracts.MeterPoint GetMeterPoint(int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointResponse")]
        System.IAsyncResult BeginGetMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPoint EndGetMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetConnectedMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetConnectedMeterPointResponse")]
        Osprey.Common.DataContracts.MeterPoint GetConnectedMeterPoint(string meterPointName, int serviceProviderId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetConnectedMeterPoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetConnectedMeterPointResponse")]
        System.IAsyncResult BeginGetConnectedMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPoint EndGetConnectedMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointMeterId", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointMeterIdResponse")]
        void UpdateMeterPointMeterId(string mpName, System.Nullable<int> Id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointMeterId", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointMeterIdResponse")]
        System.IAsyncResult BeginUpdateMeterPointMeterId(string mpName, System.Nullable<int> Id, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterPointMeterId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateHarmonicMasks", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateHarmonicMasksResponse")]
        void UpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateHarmonicMasks", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateHarmonicMasksResponse")]
        System.IAsyncResult BeginUpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateHarmonicMasks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSelectedMete" +
            "rPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSelectedMete" +
            "rPointsResponse")]
        void DeleteDataForSelectedMeterPoints(int meterId, string[] meterPointNames);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSelectedMete" +
            "rPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataForSelectedMete" +
            "rPointsResponse")]
        System.IAsyncResult BeginDeleteDataForSelectedMeterPoints(int meterId, string[] meterPointNames, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForSelectedMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteSelectedEvent", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteSelectedEventResponse")]
        void DeleteSelectedEvent(int meterpointId, System.DateTime eventStartTime, int monitorId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteSelectedEvent", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteSelectedEventResponse")]
        System.IAsyncResult BeginDeleteSelectedEvent(int meterpointId, System.DateTime eventStartTime, int monitorId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteSelectedEvent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetTransducerTypes", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetTransducerTypesResponse")]
        Osprey.Common.DataContracts.HarmonicLinearization[] GetTransducerTypes();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetTransducerTypes", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetTransducerTypesResponse")]
        System.IAsyncResult BeginGetTransducerTypes(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.HarmonicLinearization[] EndGetTransducerTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MeterPointWithNameExists" +
            "", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MeterPointWithNameExists" +
            "Response")]
        bool MeterPointWithNameExists(string name, int serviceProviderId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MeterPointWithNameExists" +
            "", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MeterPointWithNameExists" +
            "Response")]
        System.IAsyncResult BeginMeterPointWithNameExists(string name, int serviceProviderId, System.AsyncCallback callback, object asyncState);
        
        bool EndMeterPointWithNameExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterMeterPointsResponse")]
        Osprey.Common.DataContracts.MeterPoint[] GetMeterMeterPoints(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterMeterPointsResponse")]
        System.IAsyncResult BeginGetMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPoint[] EndGetMeterMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ReadCurrentBlock", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ReadCurrentBlockResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphTemplateType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HelpDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.LogEntry[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.LogEntry))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.OspreyConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.OspreyCulture[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.OspreyCulture))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphNode[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorDataStructureType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.UserAuthentication))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ExceedanceParameters[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ExceedanceParameters))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringConfigExt))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentSensorTypes[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentSensorTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentChannel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization.InputTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendFilter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterMonitor[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterMonitor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringTemplates))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringTemplateTypeEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.VectoConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SupplyFrequenciesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.VectoRelayConfiguration[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.VectoRelayConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPointTopologyEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SpaceReclaimerSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentSensorType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentSensorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringConfigExt[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringTemplates[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterMonitorActiveSpan[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterMonitorActiveSpan))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPoint[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPoint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterTypeEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataSource))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataSegment[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataSegment))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DateRange))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPointTopology[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPointTopology))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Meter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HighwaterMarks))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TriggeredMonitor[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TriggeredMonitor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TableData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Waveform))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DiskInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TimerConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassificationStandardType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassifiedEvent[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassifiedEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.PQEventTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SixthCycleSparkLineCategory))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassificationStandard[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassificationStandard))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SixthCycleDataPoint[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SixthCycleDataPoint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Waveform[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendDataSample[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendDataSample))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendDataAvailableSpan[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendDataAvailableSpan))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendPeriod))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphPoint[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphPoint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphHarmonicSpectrum[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphHarmonicSpectrum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphPhasor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.PhasorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataRangeDesc[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataRangeDesc))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Meter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.InstrumentInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.InstrumentInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataDownloadSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.OpkgPackageVersionInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.OpkgPackageVersionInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.NetworkInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MiscellaneousSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.RegistrationStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.RegistrationSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.InstrumentSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DNP3ServiceMode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.PTPServiceMode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.InstrumentStatusInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterDatabases))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorDefinition[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorDataTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorParameterTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorTransferFunctions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorParameterType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TaskInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TaskInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TaskStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TaskType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsAngles))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(float[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(bool[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Osprey.Common.DataContracts.MeterMonitor[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(float[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, double[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(double[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.DateTime[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constants.ServerGatewayTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataContractBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataErrorInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.LogLevelEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.AuthorisationLevels))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.FaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.CommunicationException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.SystemException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Exception))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<decimal>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsDataTransfer))]
        Osprey.Common.DataContracts.BlockInfo ReadCurrentBlock(int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ReadCurrentBlock", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ReadCurrentBlockResponse")]
        System.IAsyncResult BeginReadCurrentBlock(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.BlockInfo EndReadCurrentBlock(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDiskInfo", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDiskInfoResponse")]
        Osprey.Common.DataContracts.DiskInfo GetDiskInfo(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDiskInfo", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetDiskInfoResponse")]
        System.IAsyncResult BeginGetDiskInfo(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.DiskInfo EndGetDiskInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointIndex", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointIndexResponse")]
        int GetMeterPointIndex(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointIndex", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPointIndexResponse")]
        System.IAsyncResult BeginGetMeterPointIndex(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, System.AsyncCallback callback, object asyncState);
        
        int EndGetMeterPointIndex(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/WriteTimerConfig", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/WriteTimerConfigResponse")]
        void WriteTimerConfig(string serviceClientId, int meterId, string meterPointName, Osprey.Common.DataContracts.TimerConfig timerConfig);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/WriteTimerConfig", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/WriteTimerConfigResponse")]
        System.IAsyncResult BeginWriteTimerConfig(string serviceClientId, int meterId, string meterPointName, Osprey.Common.DataContracts.TimerConfig timerConfig, System.AsyncCallback callback, object asyncState);
        
        void EndWriteTimerConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/RenameMeterpoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/RenameMeterpointResponse")]
        void RenameMeterpoint(Osprey.Common.DataContracts.Meter meter, string meterpointNameOld, string meterpointNameNew);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/RenameMeterpoint", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/RenameMeterpointResponse")]
        System.IAsyncResult BeginRenameMeterpoint(Osprey.Common.DataContracts.Meter meter, string meterpointNameOld, string meterpointNameNew, System.AsyncCallback callback, object asyncState);
        
        void EndRenameMeterpoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPointsResponse")]
        void MergeMeterPoints(Osprey.Common.DataContracts.Meter meter, string meterpointNameKeep, string meterpointNameMerge);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPoints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeterPointsResponse")]
        System.IAsyncResult BeginMergeMeterPoints(Osprey.Common.DataContracts.Meter meter, string meterpointNameKeep, string meterpointNameMerge, System.AsyncCallback callback, object asyncState);
        
        void EndMergeMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfiguration", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfigurationResponse")]
        Osprey.Common.DataContracts.VectoConfiguration GetVectoGraphConfiguration(int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfiguration", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfigurationResponse")]
        System.IAsyncResult BeginGetVectoGraphConfiguration(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.VectoConfiguration EndGetVectoGraphConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfiguration" +
            "FromMeteringConfigId", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfiguration" +
            "FromMeteringConfigIdResponse")]
        Osprey.Common.DataContracts.VectoConfiguration GetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfiguration" +
            "FromMeteringConfigId", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraphConfiguration" +
            "FromMeteringConfigIdResponse")]
        System.IAsyncResult BeginGetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.VectoConfiguration EndGetVectoGraphConfigurationFromMeteringConfigId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateVectoGraphConfigurat" +
            "ion", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateVectoGraphConfigurat" +
            "ionResponse")]
        void UpdateVectoGraphConfiguration(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.VectoConfiguration config);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateVectoGraphConfigurat" +
            "ion", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateVectoGraphConfigurat" +
            "ionResponse")]
        System.IAsyncResult BeginUpdateVectoGraphConfiguration(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.VectoConfiguration config, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateVectoGraphConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetLegacyInstrumentTimeLag" +
            "", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetLegacyInstrumentTimeLag" +
            "Response")]
        System.TimeSpan GetLegacyInstrumentTimeLag(Osprey.Common.DataContracts.Meter meter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetLegacyInstrumentTimeLag" +
            "", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetLegacyInstrumentTimeLag" +
            "Response")]
        System.IAsyncResult BeginGetLegacyInstrumentTimeLag(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState);
        
        System.TimeSpan EndGetLegacyInstrumentTimeLag(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointElvolioExpor" +
            "tEnabled", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointElvolioExpor" +
            "tEnabledResponse")]
        void UpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointElvolioExpor" +
            "tEnabled", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPointElvolioExpor" +
            "tEnabledResponse")]
        System.IAsyncResult BeginUpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterPointElvolioExportEnabled(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportNew", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportNewResponse")]
        void ElvolioExportNew(Osprey.Common.DataContracts.MeterPoint meterPoint, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportNew", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportNewResponse")]
        System.IAsyncResult BeginElvolioExportNew(Osprey.Common.DataContracts.MeterPoint meterPoint, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndElvolioExportNew(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportRangeResponse")]
        void ElvolioExportRange(Osprey.Common.DataContracts.MeterPoint meterPoint, System.DateTime timestampFrom, System.DateTime timestampTo, string clientId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportRange", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportRangeResponse")]
        System.IAsyncResult BeginElvolioExportRange(Osprey.Common.DataContracts.MeterPoint meterPoint, System.DateTime timestampFrom, System.DateTime timestampTo, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndElvolioExportRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetInvalidAttachedMeterP" +
            "oints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetInvalidAttachedMeterP" +
            "ointsResponse")]
        Osprey.Common.DataContracts.MeterPoint[] GetInvalidAttachedMeterPoints();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetInvalidAttachedMeterP" +
            "oints", ReplyAction="http://www.meters.example/Osprey/MeterPoint/1.0.3/MeterPointService/GetInvalidAttachedMeterP" +
            "ointsResponse")]
        System.IAsyncResult BeginGetInvalidAttachedMeterPoints(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPoint[] EndGetInvalidAttachedMeterPoints(System.IAsyncResult result);
    }
}
