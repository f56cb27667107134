namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/Osprey/Monitors/1.0.0", ConfigurationName="OspreyLightServiceReference.MonitorsService")]
    public interface MonitorsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitors", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorsRes" +
            "ponse")]
        Osprey.Common.DataContracts.MonitorDefinition[] ListMonitors();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitors", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorsRes" +
            "ponse")]
        System.IAsyncResult BeginListMonitors(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MonitorDefinition[] EndListMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorParameterTy" +
            "pes", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorParameterTy" +
            "pesResponse")]
        Osprey.Common.DataContracts.MonitorParameterType[] ListMonitorParameterTypes();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorParameterTy" +
            "pes", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorParameterTy" +
            "pesResponse")]
        System.IAsyncResult BeginListMonitorParameterTypes(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MonitorParameterType[] EndListMonitorParameterTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitors", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsRes" +
            "ponse")]
        Osprey.Common.DataContracts.MonitorDefinition[] GetMonitors(int meteringConfigId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitors", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsRes" +
            "ponse")]
        System.IAsyncResult BeginGetMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MonitorDefinition[] EndGetMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorGroups", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorGroupsResp" +
            "onse")]
        Osprey.Common.DataContracts.MonitorGroup[] GetMonitorGroups();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorGroups", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorGroupsResp" +
            "onse")]
        System.IAsyncResult BeginGetMonitorGroups(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MonitorGroup[] EndGetMonitorGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMeterMonitorGroups" +
            "", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMeterMonitorGroups" +
            "Response")]
        Osprey.Common.DataContracts.MonitorGroup[] GetMeterMonitorGroups(int meteringConfigId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMeterMonitorGroups" +
            "", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMeterMonitorGroups" +
            "Response")]
        System.IAsyncResult BeginGetMeterMonitorGroups(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MonitorGroup[] EndGetMeterMonitorGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsByGroup", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsByGrou" +
            "pResponse")]
        Osprey.Common.DataContracts.MonitorDefinition[] GetMonitorsByGroup(int groupId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsByGroup", ReplyAction="http://www.vendor.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsByGrou" +
            "pResponse")]
        System.IAsyncResult BeginGetMonitorsByGroup(int groupId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MonitorDefinition[] EndGetMonitorsByGroup(System.IAsyncResult result);
    }
}
