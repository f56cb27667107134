namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/Osprey/MeteringConfig/1.0.0", ConfigurationName="OspreyLightServiceReference.MeteringConfigService")]
    public interface MeteringConfigService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfigF" +
            "orMeterPoint", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfigF" +
            "orMeterPointResponse")]
        Osprey.Common.DataContracts.MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfigF" +
            "orMeterPoint", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfigF" +
            "orMeterPointResponse")]
        System.IAsyncResult BeginGetMeteringConfigForMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfigForMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfi" +
            "g", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfi" +
            "gResponse")]
        Osprey.Common.DataContracts.MeteringConfigExt GetMeteringConfig(int meteringConfigId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfi" +
            "g", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeteringConfi" +
            "gResponse")]
        System.IAsyncResult BeginGetMeteringConfig(int meteringConfigId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterIdExists", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterIdExistsRes" +
            "ponse")]
        bool MeterIdExists(int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterIdExists", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterIdExistsRes" +
            "ponse")]
        System.IAsyncResult BeginMeterIdExists(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        bool EndMeterIdExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterConfigExis" +
            "ts", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterConfigExis" +
            "tsResponse")]
        bool MeterConfigExists(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterConfigExis" +
            "ts", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/MeterConfigExis" +
            "tsResponse")]
        System.IAsyncResult BeginMeterConfigExists(int meterId, System.AsyncCallback callback, object asyncState);
        
        bool EndMeterConfigExists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplate", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplateResponse")]
        void InsertMeteringTemplate(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplate", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplateResponse")]
        System.IAsyncResult BeginInsertMeteringTemplate(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndInsertMeteringTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplateForVecto", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplateForVectoResponse")]
        void InsertMeteringTemplateForVecto(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplateForVecto", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/InsertMeteringT" +
            "emplateForVectoResponse")]
        System.IAsyncResult BeginInsertMeteringTemplateForVecto(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndInsertMeteringTemplateForVecto(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterId", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterIdRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterIdFa" +
            "ultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        int GetMeterId(int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterId", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetMeterIdRe" +
            "sponse")]
        System.IAsyncResult BeginGetMeterId(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        int EndGetMeterId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceReclaim" +
            "erSettings", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceReclaim" +
            "erSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceReclaim" +
            "erSettingsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        Osprey.Common.DataContracts.SpaceReclaimerSettings GetSpaceReclaimerSettings(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceReclaim" +
            "erSettings", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetSpaceReclaim" +
            "erSettingsResponse")]
        System.IAsyncResult BeginGetSpaceReclaimerSettings(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.SpaceReclaimerSettings EndGetSpaceReclaimerSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceReclaim" +
            "erSettings", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceReclaim" +
            "erSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceReclaim" +
            "erSettingsFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        void SetSpaceReclaimerSettings(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceReclaim" +
            "erSettings", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SetSpaceReclaim" +
            "erSettingsResponse")]
        System.IAsyncResult BeginSetSpaceReclaimerSettings(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings, System.AsyncCallback callback, object asyncState);
        
        void EndSetSpaceReclaimerSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurrentSenso" +
            "rTypes", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurrentSenso" +
            "rTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.FaultException), Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurrentSenso" +
            "rTypesFaultExceptionFault", Name="FaultException", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
        Osprey.Common.DataContracts.CurrentSensorType[] ListCurrentSensorTypes();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurrentSenso" +
            "rTypes", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListCurrentSenso" +
            "rTypesResponse")]
        System.IAsyncResult BeginListCurrentSensorTypes(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.CurrentSensorType[] EndListCurrentSensorTypes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListMeteringCon" +
            "figForIds", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListMeteringCon" +
            "figForIdsResponse")]
        Osprey.Common.DataContracts.MeteringConfigExt[] ListMeteringConfigForIds(int[] meteringConfigIds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListMeteringCon" +
            "figForIds", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/ListMeteringCon" +
            "figForIdsResponse")]
        System.IAsyncResult BeginListMeteringConfigForIds(int[] meteringConfigIds, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeteringConfigExt[] EndListMeteringConfigForIds(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SaveConfigTempl" +
            "ateToInstruments", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SaveConfigTempl" +
            "ateToInstrumentsResponse")]
        void SaveConfigTemplateToInstruments(int[] meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SaveConfigTempl" +
            "ateToInstruments", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/SaveConfigTempl" +
            "ateToInstrumentsResponse")]
        System.IAsyncResult BeginSaveConfigTemplateToInstruments(int[] meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType, System.AsyncCallback callback, object asyncState);
        
        void EndSaveConfigTemplateToInstruments(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetTrendFilterGr" +
            "aph", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetTrendFilterGr" +
            "aphResponse")]
        Osprey.Common.DataContracts.GraphNode GetTrendFilterGraph();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetTrendFilterGr" +
            "aph", ReplyAction="http://www.vendor.example/Osprey/MeteringConfig/1.0.0/MeteringConfigService/GetTrendFilterGr" +
            "aphResponse")]
        System.IAsyncResult BeginGetTrendFilterGraph(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.GraphNode EndGetTrendFilterGraph(System.IAsyncResult result);
    }
}
