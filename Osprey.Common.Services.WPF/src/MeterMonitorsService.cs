namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0", ConfigurationName="OspreyLightServiceReference.MeterMonitorsService")]
    public interface MeterMonitorsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterMonitors", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterMonitorsRespo" +
            "nse")]
        Osprey.Common.DataContracts.MeterMonitor[] GetMeterMonitors(int meteringConfigId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterMonitors", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterMonitorsRespo" +
            "nse")]
        System.IAsyncResult BeginGetMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterMonitor[] EndGetMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterGroupsFo" +
            "rMeterPoint", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterGroupsForMeterPointRespon" +
            "se")]
        System.Collections.Generic.Dictionary<string, Osprey.Common.DataContracts.MeterMonitor[]> GetMeterGroupsForMeterPoint(int meteringConfigId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterGroupsFo" +
            "rMeterPoint", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMeterGroupsForMeterPointRespon" +
            "se")]
        System.IAsyncResult BeginGetMeterGroupsForMeterPoint(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, Osprey.Common.DataContracts.MeterMonitor[]> EndGetMeterGroupsForMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetSelectedMete" +
            "rMonitor", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetSelectedMeterMonitorResp" +
            "onse")]
        Osprey.Common.DataContracts.MeterMonitor GetSelectedMeterMonitor(int meterMonitorId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetSelectedMete" +
            "rMonitor", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetSelectedMeterMonitorResp" +
            "onse")]
        System.IAsyncResult BeginGetSelectedMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterMonitor EndGetSelectedMeterMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/CheckMeterMonit" +
            "orExists", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/CheckMeterMonitorExistsRespo" +
            "nse")]
        bool CheckMeterMonitorExists(Osprey.Common.DataContracts.MeterMonitor meterMonitor);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/CheckMeterMonit" +
            "orExists", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/CheckMeterMonitorExistsRespo" +
            "nse")]
        System.IAsyncResult BeginCheckMeterMonitorExists(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState);
        
        bool EndCheckMeterMonitorExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/InsertMeterMonitor" +
            "", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/InsertMeterMonitorResponse")]
        int InsertMeterMonitor(Osprey.Common.DataContracts.MeterMonitor meterMonitor);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/InsertMeterMonitor" +
            "", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/InsertMeterMonitorResponse")]
        System.IAsyncResult BeginInsertMeterMonitor(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState);
        
        int EndInsertMeterMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteMeterMonit" +
            "or", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteMeterMonitorResponse")]
        void DeleteMeterMonitor(int meterMonitorId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteMeterMonit" +
            "or", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteMeterMonitorResponse")]
        System.IAsyncResult BeginDeleteMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteMeterMonitor(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteAllMeter" +
            "Monitors", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteAllMeterMonitorsRespon" +
            "se")]
        void DeleteAllMeterMonitors(int meteringConfigId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteAllMeter" +
            "Monitors", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/DeleteAllMeterMonitorsRespon" +
            "se")]
        System.IAsyncResult BeginDeleteAllMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteAllMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/UpdateMeterMonitor" +
            "s", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/UpdateMeterMonitorsResponse")]
        void UpdateMeterMonitors(Osprey.Common.DataContracts.MeterMonitor meterMonitor);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/UpdateMeterMonitor" +
            "s", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/UpdateMeterMonitorsResponse")]
        System.IAsyncResult BeginUpdateMeterMonitors(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/ListMeterMonitors" +
            "", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/ListMeterMonitorsResponse")]
        Osprey.Common.DataContracts.MeterMonitor[] ListMeterMonitors(int[] ids);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/ListMeterMonitors" +
            "", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/ListMeterMonitorsResponse")]
        System.IAsyncResult BeginListMeterMonitors(int[] ids, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterMonitor[] EndListMeterMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMonitorActiveP" +
            "eriods", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMonitorActivePeriodsResponse" +
            "")]
        Osprey.Common.DataContracts.MeterMonitorActiveSpan[] GetMonitorActivePeriods(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMonitorActiveP" +
            "eriods", ReplyAction="http://www.jaltenia.com/Osprey/MeterMonitor/1.0.0/MeterMonitorsService/GetMonitorActivePeriodsResponse" +
            "")]
        System.IAsyncResult BeginGetMonitorActivePeriods(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeterMonitorActiveSpan[] EndGetMonitorActivePeriods(System.IAsyncResult result);
    }
}
