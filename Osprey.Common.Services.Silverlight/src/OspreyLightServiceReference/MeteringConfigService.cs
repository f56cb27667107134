namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.metering.example/Osprey/MeteringConfig/1.0.0", ConfigurationName="OspreyLightServiceReference.MeteringConfigService")]
    public interface MeteringConfigService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringC" +
            "onfigForMeterPoint", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringC" +
            "onfigForMeterPointResponse")]
        System.IAsyncResult BeginGetMeteringConfigForMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfigForMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringC" +
            "onfig", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringC" +
            "onfigResponse")]
        System.IAsyncResult BeginGetMeteringConfig(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterIdEx" +
            "ists", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterIdEx" +
            "istsResponse")]
        System.IAsyncResult BeginMeterIdExists(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        bool EndMeterIdExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterCon" +
            "figExists", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterCon" +
            "figExistsResponse")]
        System.IAsyncResult BeginMeterConfigExists(int meterId, System.AsyncCallback callback, object asyncState);
        
        bool EndMeterConfigExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMete" +
            "ringTemplate", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMete" +
            "ringTemplateResponse")]
        System.IAsyncResult BeginInsertMeteringTemplate(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndInsertMeteringTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMete" +
            "ringTemplateForVecto", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMete" +
            "ringTemplateForVectoResponse")]
        System.IAsyncResult BeginInsertMeteringTemplateForVecto(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndInsertMeteringTemplateForVecto(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterI" +
            "d", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterI" +
            "dResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterI" +
            "dFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        System.IAsyncResult BeginGetMeterId(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        int EndGetMeterId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceRe" +
            "claimerSettings", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceRe" +
            "claimerSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceRe" +
            "claimerSettingsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        System.IAsyncResult BeginGetSpaceReclaimerSettings(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.SpaceReclaimerSettings EndGetSpaceReclaimerSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceRe" +
            "claimerSettings", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceRe" +
            "claimerSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceRe" +
            "claimerSettingsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        System.IAsyncResult BeginSetSpaceReclaimerSettings(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings, System.AsyncCallback callback, object asyncState);
        
        void EndSetSpaceReclaimerSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurre" +
            "ntSensorTypes", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurre" +
            "ntSensorTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurre" +
            "ntSensorTypesFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        System.IAsyncResult BeginListCurrentSensorTypes(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorType> EndListCurrentSensorTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListMeteri" +
            "ngConfigForIds", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListMeteri" +
            "ngConfigForIdsResponse")]
        System.IAsyncResult BeginListMeteringConfigForIds(System.Collections.Generic.List<int> meteringConfigIds, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringConfigExt> EndListMeteringConfigForIds(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SaveConfi" +
            "gTemplateToInstruments", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SaveConfi" +
            "gTemplateToInstrumentsResponse")]
        System.IAsyncResult BeginSaveConfigTemplateToInstruments(System.Collections.Generic.List<int> meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType, System.AsyncCallback callback, object asyncState);
        
        void EndSaveConfigTemplateToInstruments(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetTrendFi" +
            "lterGraph", ReplyAction="http://www.metering.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetTrendFi" +
            "lterGraphResponse")]
        System.IAsyncResult BeginGetTrendFilterGraph(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.GraphNode EndGetTrendFilterGraph(System.IAsyncResult result);
    }
}
