#pragma warning disable 1591

namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0", ConfigurationName="OspreyLightServiceReference.MeterMonitorsService")]
    public interface MeterMonitorsService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterMonitors" +
            "", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterMonitorsResponse")]
        System.IAsyncResult BeginGetMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> EndGetMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterGroupsFo" +
            "rMeterPoint", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterGroupsForMeter" +
            "PointResponse")]
        System.IAsyncResult BeginGetMeterGroupsForMeterPoint(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>> EndGetMeterGroupsForMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetSelectedMeter" +
            "Monitor", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetSelectedMeterMonitorRe" +
            "sponse")]
        System.IAsyncResult BeginGetSelectedMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterMonitor EndGetSelectedMeterMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/CheckMeterMonito" +
            "rExists", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/CheckMeterMonitorExistsRes" +
            "ponse")]
        System.IAsyncResult BeginCheckMeterMonitorExists(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState);
        
        bool EndCheckMeterMonitorExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/InsertMeterMonito" +
            "r", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/InsertMeterMonitorResponse")]
        System.IAsyncResult BeginInsertMeterMonitor(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState);
        
        int EndInsertMeterMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteMeterMoni" +
            "tor", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteMeterMonitorResponse")]
        System.IAsyncResult BeginDeleteMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteMeterMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteAllMeterM" +
            "onitors", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteAllMeterMonitorsRespon" +
            "se")]
        System.IAsyncResult BeginDeleteAllMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteAllMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/UpdateMeterMonit" +
            "ors", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/UpdateMeterMonitorsResponse")]
        System.IAsyncResult BeginUpdateMeterMonitors(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/ListMeterMon" +
            "itors", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/ListMeterMonitorsResponse")]
        System.IAsyncResult BeginListMeterMonitors(System.Collections.Generic.List<int> ids, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> EndListMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMonitorActiveP" +
            "eriods", ReplyAction="http://www.metering-vendor.example/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMonitorActivePeriodsRe" +
            "sponse")]
        System.IAsyncResult BeginGetMonitorActivePeriods(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitorActiveSpan> EndGetMonitorActivePeriods(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0", ConfigurationName="OspreyLightServiceReference.MeterPointEventService")]
    public interface MeterPointEventService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventServic" +
            "e/ListEvents", ReplyAction="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListEven" +
            "tsResponse")]
        System.IAsyncResult BeginListEvents(Osprey.Common.DataContracts.ClassificationStandardType standard, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool searchFromLastEvent, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.ClassifiedEvent> EndListEvents(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventServic" +
            "e/CreateSixthCycleSparkLine", ReplyAction="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Create" +
            "SixthCycleSparkLineResponse")]
        System.IAsyncResult BeginCreateSixthCycleSparkLine(Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType, Osprey.Common.DataContracts.ClassifiedEvent cevent, Osprey.Common.DataContracts.SixthCycleSparkLineCategory category, System.AsyncCallback callback, object asyncState);
        
        byte[] EndCreateSixthCycleSparkLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventServic" +
            "e/ListClassificationStandards", ReplyAction="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListC" +
            "lassificationStandardsResponse")]
        System.IAsyncResult BeginListClassificationStandards(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.ClassificationStandard> EndListClassificationStandards(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventServic" +
            "e/ListSixthCycleData", ReplyAction="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListSixthCycl" +
            "eDataResponse")]
        System.IAsyncResult BeginListSixthCycleData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.SixthCycleDataPoint> EndListSixthCycleData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventServic" +
            "e/ListWaveforms", ReplyAction="http://www.metering-vendor.example/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListWaveformsR" +
            "esponse")]
        System.IAsyncResult BeginListWaveforms(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.Waveform> EndListWaveforms(System.IAsyncResult result);
    }
}
#pragma warning restore 1591
