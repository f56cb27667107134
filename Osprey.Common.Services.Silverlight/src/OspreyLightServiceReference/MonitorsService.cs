namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.metering.example/Osprey/Monitors/1.0.0", ConfigurationName="OspreyLightServiceReference.MonitorsService")]
    public interface MonitorsService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitors", ReplyAction="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorsResp" +
            "onse")]
        System.IAsyncResult BeginListMonitors(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> EndListMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorPar" +
            "ameterTypes", ReplyAction="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/ListMonitorPar" +
            "ameterTypesResponse")]
        System.IAsyncResult BeginListMonitorParameterTypes(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorParameterType> EndListMonitorParameterTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitors", ReplyAction="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsResp" +
            "onse")]
        System.IAsyncResult BeginGetMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> EndGetMonitors(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorGroups", ReplyAction="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorGroup" +
            "sResponse")]
        System.IAsyncResult BeginGetMonitorGroups(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> EndGetMonitorGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMeterMonitorGro" +
            "ups", ReplyAction="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMeterMonitorGro" +
            "upsResponse")]
        System.IAsyncResult BeginGetMeterMonitorGroups(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> EndGetMeterMonitorGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsByGr" +
            "oup", ReplyAction="http://www.metering.example/Osprey/Monitors/1.0.0/MonitorsService/GetMonitorsByGr" +
            "oupResponse")]
        System.IAsyncResult BeginGetMonitorsByGroup(int groupId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> EndGetMonitorsByGroup(System.IAsyncResult result);
    }
}
