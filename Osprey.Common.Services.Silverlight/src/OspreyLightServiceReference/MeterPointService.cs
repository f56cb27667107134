namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3", ConfigurationName="OspreyLightServiceReference.MeterPointService")]
    public interface MeterPointService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "ts", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "tsResponse")]
        System.IAsyncResult BeginGetMeterPoints(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> EndGetMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ListSegments" +
            "", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ListSegments" +
            "Response")]
        System.IAsyncResult BeginListSegments(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> EndListSegments(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetDataDateR" +
            "ange", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetDataDateR" +
            "angeResponse")]
        System.IAsyncResult BeginGetDataDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.DateRange EndGetDataDateRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "tTopologies", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "tTopologiesResponse")]
        System.IAsyncResult BeginGetMeterPointTopologies(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPointTopology> EndGetMeterPointTopologies(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMete" +
            "rPointData", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMete" +
            "rPointDataResponse")]
        System.IAsyncResult BeginMergeMeterPointData(int meterPointId1, int meterPointId2, System.AsyncCallback callback, object asyncState);
        
        void EndMergeMeterPointData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythin" +
            "gForSingleMeterPoint", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythin" +
            "gForSingleMeterPointResponse")]
        System.IAsyncResult BeginDeleteEverythingForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteEverythingForSingleMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "AllMeterPoints", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "AllMeterPointsResponse")]
        System.IAsyncResult BeginDeleteDataForAllMeterPoints(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForAllMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "SingleMeterPoint", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "SingleMeterPointResponse")]
        System.IAsyncResult BeginDeleteDataForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForSingleMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "AllMeterPointsForDateRange", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "AllMeterPointsForDateRangeResponse")]
        System.IAsyncResult BeginDeleteDataForAllMeterPointsForDateRange(System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForAllMeterPointsForDateRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythin" +
            "gForAllMeterPointsOnInstrument", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteEverythin" +
            "gForAllMeterPointsOnInstrumentResponse")]
        System.IAsyncResult BeginDeleteEverythingForAllMeterPointsOnInstrument(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteEverythingForAllMeterPointsOnInstrument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "SingleMeterPointForDateRange", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "SingleMeterPointForDateRangeResponse")]
        System.IAsyncResult BeginDeleteDataForSingleMeterPointForDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForSingleMeterPointForDateRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/SetInstrumentT" +
            "ime", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/SetInstrumentT" +
            "imeResponse")]
        System.IAsyncResult BeginSetInstrumentTime(Osprey.Common.DataContracts.Meter meter, bool overrideValidTime, System.AsyncCallback callback, object asyncState);
        
        void EndSetInstrumentTime(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataToTxt", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataToTxtResponse")]
        System.IAsyncResult BeginExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataToTxt(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataByRangeToTxt", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataByRangeToTxtResponse")]
        System.IAsyncResult BeginExportMeterPointDataByRangeToTxt(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool isXml, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataByRangeToTxt(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataToPQDif", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataToPQDifResponse")]
        System.IAsyncResult BeginExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataToPQDif(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataByRangeToPQDif", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataByRangeToPQDifResponse")]
        System.IAsyncResult BeginExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataByRangeToPQDif(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportAllDataToD" +
            "bTransfer", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportAllDataToD" +
            "bTransferResponse")]
        System.IAsyncResult BeginExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState);
        
        void EndExportAllDataToDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataToDbTransfer", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tDataToDbTransferResponse")]
        System.IAsyncResult BeginExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointDataToDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tRangeDataToDbTransfer", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ExportMeterPoin" +
            "tRangeDataToDbTransferResponse")]
        System.IAsyncResult BeginExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeterPointRangeDataToDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ImportMeterPoin" +
            "tDataFromDbTransfer", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ImportMeterPoin" +
            "tDataFromDbTransferResponse")]
        System.IAsyncResult BeginImportMeterPointDataFromDbTransfer(string filename, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndImportMeterPointDataFromDbTransfer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DiscoverMeter" +
            "s", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DiscoverMeter" +
            "sResponse")]
        System.IAsyncResult BeginDiscoverMeters(Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState);
        
        void EndDiscoverMeters(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/Connect", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectRe" +
            "sponse")]
        System.IAsyncResult BeginConnect(Osprey.Common.DataContracts.Meter meter, Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState);
        
        void EndConnect(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectAll" +
            "", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ConnectAll" +
            "Response")]
        System.IAsyncResult BeginConnectAll(bool autoOnly, System.AsyncCallback callback, object asyncState);
        
        void EndConnectAll(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/SendAvai" +
            "lability", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/SendAvai" +
            "labilityResponse")]
        System.IAsyncResult BeginSendAvailability(string iPAddress, bool disconnectExisting, Constants.ServerGatewayTypes serverType, int port, System.AsyncCallback callback, object asyncState);
        
        void EndSendAvailability(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/Disconnect", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DisconnectRe" +
            "sponse")]
        System.IAsyncResult BeginDisconnect(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState);
        
        void EndDisconnect(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/CreateMeterP" +
            "oint", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/CreateMeterP" +
            "ointResponse")]
        System.IAsyncResult BeginCreateMeterPoint(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, int meterIndex, System.AsyncCallback callback, object asyncState);
        
        int EndCreateMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPo" +
            "intConfig", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterPo" +
            "intConfigResponse")]
        System.IAsyncResult BeginUpdateMeterPointConfig(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterPointConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/AttachMeterP" +
            "oint", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/AttachMeterP" +
            "ointResponse")]
        System.IAsyncResult BeginAttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex, System.AsyncCallback callback, object asyncState);
        
        void EndAttachMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DetachMeterP" +
            "oint", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DetachMeterP" +
            "ointResponse")]
        System.IAsyncResult BeginDetachMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState);
        
        void EndDetachMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "t", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "tResponse")]
        System.IAsyncResult BeginGetMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPoint EndGetMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetConnecte" +
            "dMeterPoint", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetConnecte" +
            "dMeterPointResponse")]
        System.IAsyncResult BeginGetConnectedMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterPoint EndGetConnectedMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterP" +
            "ointMeterId", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeterP" +
            "ointMeterIdResponse")]
        System.IAsyncResult BeginUpdateMeterPointMeterId(string mpName, System.Nullable<int> Id, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterPointMeterId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateHarmoni" +
            "cMasks", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateHarmoni" +
            "cMasksResponse")]
        System.IAsyncResult BeginUpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateHarmonicMasks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "SelectedMeterPoints", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteDataFor" +
            "SelectedMeterPointsResponse")]
        System.IAsyncResult BeginDeleteDataForSelectedMeterPoints(int meterId, System.Collections.Generic.List<string> meterPointNames, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteDataForSelectedMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteSelect" +
            "edEvent", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/DeleteSelect" +
            "edEventResponse")]
        System.IAsyncResult BeginDeleteSelectedEvent(int meterpointId, System.DateTime eventStartTime, int monitorId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteSelectedEvent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetTransduc" +
            "erTypes", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetTransduc" +
            "erTypesResponse")]
        System.IAsyncResult BeginGetTransducerTypes(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.HarmonicLinearization> EndGetTransducerTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/MeterPointWi" +
            "thNameExists", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/MeterPointWi" +
            "thNameExistsResponse")]
        System.IAsyncResult BeginMeterPointWithNameExists(string name, int serviceProviderId, System.AsyncCallback callback, object asyncState);
        
        bool EndMeterPointWithNameExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterMet" +
            "erPoints", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterMet" +
            "erPointsResponse")]
        System.IAsyncResult BeginGetMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> EndGetMeterMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ReadCurren" +
            "tBlock", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ReadCurren" +
            "tBlockResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<GraphTemplateChart>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<GraphTemplateChartParameter>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphTemplateType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<GraphTemplate>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HelpDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.LogEntry>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.LogEntry))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.OspreyConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.OspreyCulture>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.OspreyCulture))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphNode))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.GraphNode>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorDataStructureType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.UserAuthentication))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.ExceedanceParameters>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ExceedanceParameters))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringConfigExt))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorTypes>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentSensorTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentChannel))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization.InputTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.TrendFilter>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterMonitor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringTemplates))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeteringTemplateTypeEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.VectoConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SupplyFrequenciesEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.VectoRelayConfiguration>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.VectoRelayConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPointTopologyEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SpaceReclaimerSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorType>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.CurrentSensorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringConfigExt>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringTemplates>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitorActiveSpan>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterMonitorActiveSpan))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPoint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterTypeEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataSource))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataSegment))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DateRange))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPointTopology>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MeterPointTopology))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Meter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HighwaterMarks))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.HarmonicLinearization>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.TriggeredMonitor>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TriggeredMonitor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TableData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Waveform))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DiskInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TimerConfig))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassificationStandardType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.ClassifiedEvent>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassifiedEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.PQEventTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SixthCycleSparkLineCategory))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.ClassificationStandard>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.ClassificationStandard))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.SixthCycleDataPoint>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.SixthCycleDataPoint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.Waveform>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataSample>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendDataSample))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataAvailableSpan>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TrendDataAvailableSpan))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrendPeriod))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.GraphPoint>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphPoint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.GraphHarmonicSpectrum>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphHarmonicSpectrum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphPhasor))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.PhasorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<DataRangeDesc>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DataRangeDesc))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.Meter>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.InstrumentInfo>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.InstrumentInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataDownloadSettings))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo>))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorDefinition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorDataTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorParameterTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorTransferFunctions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorParameterType>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.MonitorGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.TaskInfo>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TaskInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TaskStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.TaskType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsAngles))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<float>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<System.Collections.Generic.List<float>>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<System.Collections.Generic.List<object>>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<double>>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<double>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<System.DateTime>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constants.ServerGatewayTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataContractBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataErrorInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyChangedBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.LogLevelEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.AuthorisationLevels))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.FaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.CommunicationException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<FaultExceptionFaultCodeData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<FaultExceptionFaultReasonData>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.SystemException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Exception))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<System.Nullable<decimal>>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Osprey.Common.DataContracts.Reporting.ReportType>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsDataTransfer))]
        System.IAsyncResult BeginReadCurrentBlock(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.BlockInfo EndReadCurrentBlock(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetDiskInf" +
            "o", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetDiskInf" +
            "oResponse")]
        System.IAsyncResult BeginGetDiskInfo(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.DiskInfo EndGetDiskInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "tIndex", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetMeterPoin" +
            "tIndexResponse")]
        System.IAsyncResult BeginGetMeterPointIndex(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, System.AsyncCallback callback, object asyncState);
        
        int EndGetMeterPointIndex(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/WriteTimerC" +
            "onfig", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/WriteTimerC" +
            "onfigResponse")]
        System.IAsyncResult BeginWriteTimerConfig(string serviceClientId, int meterId, string meterPointName, Osprey.Common.DataContracts.TimerConfig timerConfig, System.AsyncCallback callback, object asyncState);
        
        void EndWriteTimerConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/RenameMeter" +
            "point", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/RenameMeter" +
            "pointResponse")]
        System.IAsyncResult BeginRenameMeterpoint(Osprey.Common.DataContracts.Meter meter, string meterpointNameOld, string meterpointNameNew, System.AsyncCallback callback, object asyncState);
        
        void EndRenameMeterpoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeter" +
            "Points", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/MergeMeter" +
            "PointsResponse")]
        System.IAsyncResult BeginMergeMeterPoints(Osprey.Common.DataContracts.Meter meter, string meterpointNameKeep, string meterpointNameMerge, System.AsyncCallback callback, object asyncState);
        
        void EndMergeMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraph" +
            "Configuration", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraph" +
            "ConfigurationResponse")]
        System.IAsyncResult BeginGetVectoGraphConfiguration(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.VectoConfiguration EndGetVectoGraphConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraph" +
            "ConfigurationFromMeteringConfigId", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetVectoGraph" +
            "ConfigurationFromMeteringConfigIdResponse")]
        System.IAsyncResult BeginGetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.VectoConfiguration EndGetVectoGraphConfigurationFromMeteringConfigId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateVectoG" +
            "raphConfiguration", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateVectoG" +
            "raphConfigurationResponse")]
        System.IAsyncResult BeginUpdateVectoGraphConfiguration(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.VectoConfiguration config, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateVectoGraphConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetLegacyInst" +
            "rumentTimeLag", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetLegacyInst" +
            "rumentTimeLagResponse")]
        System.IAsyncResult BeginGetLegacyInstrumentTimeLag(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState);
        
        System.TimeSpan EndGetLegacyInstrumentTimeLag(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeter" +
            "PointElvolioExportEnabled", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/UpdateMeter" +
            "PointElvolioExportEnabledResponse")]
        System.IAsyncResult BeginUpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterPointElvolioExportEnabled(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportN" +
            "ew", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportN" +
            "ewResponse")]
        System.IAsyncResult BeginElvolioExportNew(Osprey.Common.DataContracts.MeterPoint meterPoint, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndElvolioExportNew(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportR" +
            "ange", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/ElvolioExportR" +
            "angeResponse")]
        System.IAsyncResult BeginElvolioExportRange(Osprey.Common.DataContracts.MeterPoint meterPoint, System.DateTime timestampFrom, System.DateTime timestampTo, string clientId, System.AsyncCallback callback, object asyncState);
        
        void EndElvolioExportRange(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetInvalidA" +
            "ttachedMeterPoints", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/MeterPointService/GetInvalidA" +
            "ttachedMeterPointsResponse")]
        System.IAsyncResult BeginGetInvalidAttachedMeterPoints(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> EndGetInvalidAttachedMeterPoints(System.IAsyncResult result);
    }
}
