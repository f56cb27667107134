namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/Osprey/OspreyConfig/1.0.0", ConfigurationName="OspreyLightServiceReference.OspreyConfigService")]
    public interface OspreyConfigService
    {
        #region List / Update Ospery Configuration
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListConfig", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListConfigResponse")]
        Osprey.Common.DataContracts.OspreyConfig ListConfig();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListConfig", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListConfigResponse")]
        System.IAsyncResult BeginListConfig(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.OspreyConfig EndListConfig(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/UpdateConfig", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/UpdateConfigResponse" +
            "")]
        void UpdateConfig(Osprey.Common.DataContracts.OspreyConfig config);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/UpdateConfig", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/UpdateConfigResponse" +
            "")]
        System.IAsyncResult BeginUpdateConfig(Osprey.Common.DataContracts.OspreyConfig config, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateConfig(System.IAsyncResult result);
        #endregion

        #region Ospery Cultures
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListCultures", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListCulturesResponse")]
        Osprey.Common.DataContracts.OspreyCulture[] ListCultures();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListCultures", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListCulturesResponse")]
        System.IAsyncResult BeginListCultures(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.OspreyCulture[] EndListCultures(System.IAsyncResult result);
        #endregion


        #region Graphing / Charting / Trending
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetOspreyParamet" +
            "erTree", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetOspreyParameterTreeRespo" +
            "nse")]
        Osprey.Common.DataContracts.GraphNode GetOspreyParameterTree();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetOspreyParamet" +
            "erTree", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetOspreyParameterTreeRespo" +
            "nse")]
        System.IAsyncResult BeginGetOspreyParameterTree(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.GraphNode EndGetOspreyParameterTree(System.IAsyncResult result);
        #endregion

        #region Auto-retrieve of data from instruments
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAutoRetrieveData" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAutoRetrieveDataRespon" +
            "se")]
        bool GetAutoRetrieveData();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAutoRetrieveData" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAutoRetrieveDataRespon" +
            "se")]
        System.IAsyncResult BeginGetAutoRetrieveData(System.AsyncCallback callback, object asyncState);
        
        bool EndGetAutoRetrieveData(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetAutoRetrieveData" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetAutoRetrieveDataRespons" +
            "e")]
        void SetAutoRetrieveData(bool autoRetrieveData);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetAutoRetrieveData" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetAutoRetrieveDataRespons" +
            "e")]
        System.IAsyncResult BeginSetAutoRetrieveData(bool autoRetrieveData, System.AsyncCallback callback, object asyncState);
        
        void EndSetAutoRetrieveData(System.IAsyncResult result);
        #endregion

        #region System clock Synch
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSyncLegacyInst" +
            "rumentClockOnDownload", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSyncLeg" +
            "acyInstrumentClockOnDownloadResponse")]
        bool GetSyncLegacyInstrumentClockOnDownload();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSyncLegacyInst" +
            "rumentClockOnDownload", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSyncLeg" +
            "acyInstrumentClockOnDownloadResponse")]
        System.IAsyncResult BeginGetSyncLegacyInstrumentClockOnDownload(System.AsyncCallback callback, object asyncState);
        
        bool EndGetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSyncLegacyInst" +
            "rumentClockOnDownload", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSyncLeg" +
            "acyInstrumentClockOnDownloadResponse")]
        void SetSyncLegacyInstrumentClockOnDownload(bool sync);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSyncLegacyInst" +
            "rumentClockOnDownload", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSyncLeg" +
            "acyInstrumentClockOnDownloadResponse")]
        System.IAsyncResult BeginSetSyncLegacyInstrumentClockOnDownload(bool sync, System.AsyncCallback callback, object asyncState);
        
        void EndSetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result);
        #endregion

        #region Reporting
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSaveDOCXReport" +
            "GraphsAsImages", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSaveDOCXRepo" +
            "rtGraphsAsImagesResponse")]
        bool GetSaveDOCXReportGraphsAsImages();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSaveDOCXReport" +
            "GraphsAsImages", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSaveDOCXRepo" +
            "rtGraphsAsImagesResponse")]
        System.IAsyncResult BeginGetSaveDOCXReportGraphsAsImages(System.AsyncCallback callback, object asyncState);
        
        bool EndGetSaveDOCXReportGraphsAsImages(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSaveDOCXReport" +
            "GraphsAsImages", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSaveDOCXRepo" +
            "rtGraphsAsImagesResponse")]
        void SetSaveDOCXReportGraphsAsImages(bool disableEMF);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSaveDOCXReport" +
            "GraphsAsImages", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSaveDOCXRepo" +
            "rtGraphsAsImagesResponse")]
        System.IAsyncResult BeginSetSaveDOCXReportGraphsAsImages(bool disableEMF, System.AsyncCallback callback, object asyncState);
        
        void EndSetSaveDOCXReportGraphsAsImages(System.IAsyncResult result);
        #endregion

        #region Elvolio Exporting
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEnab" +
            "led", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEnabledResp" +
            "onse")]
        bool GetElvolioExportEnabled();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEnab" +
            "led", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEnabledResp" +
            "onse")]
        System.IAsyncResult BeginGetElvolioExportEnabled(System.AsyncCallback callback, object asyncState);
        
        bool EndGetElvolioExportEnabled(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportSeco" +
            "ndary", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportSecondary" +
            "Response")]
        bool GetElvolioExportSecondary();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportSeco" +
            "ndary", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportSecondary" +
            "Response")]
        System.IAsyncResult BeginGetElvolioExportSecondary(System.AsyncCallback callback, object asyncState);
        
        bool EndGetElvolioExportSecondary(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportSeco" +
            "ndary", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportSecondary" +
            "Response")]
        void SetElvolioExportSecondary(bool exportSecondary);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportSeco" +
            "ndary", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportSecondary" +
            "Response")]
        System.IAsyncResult BeginSetElvolioExportSecondary(bool exportSecondary, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportSecondary(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportPath" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportPathResponse" +
            "")]
        string GetElvolioExportPath();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportPath" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportPathResponse" +
            "")]
        System.IAsyncResult BeginGetElvolioExportPath(System.AsyncCallback callback, object asyncState);
        
        string EndGetElvolioExportPath(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportPath" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportPathResponse" +
            "")]
        void SetElvolioExportPath(string path);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportPath" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportPathResponse" +
            "")]
        System.IAsyncResult BeginSetElvolioExportPath(string path, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportPath(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportMinu" +
            "tes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportMinutesRes" +
            "ponse")]
        int GetElvolioExportMinutes();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportMinu" +
            "tes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportMinutesRes" +
            "ponse")]
        System.IAsyncResult BeginGetElvolioExportMinutes(System.AsyncCallback callback, object asyncState);
        
        int EndGetElvolioExportMinutes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportMinu" +
            "tes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportMinutesRes" +
            "ponse")]
        void SetElvolioExportMinutes(int minutes);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportMinu" +
            "tes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportMinutesRes" +
            "ponse")]
        System.IAsyncResult BeginSetElvolioExportMinutes(int minutes, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportMinutes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEvent" +
            "DelayMinutes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEve" +
            "ntDelayMinutesResponse")]
        int GetElvolioExportEventDelayMinutes();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEvent" +
            "DelayMinutes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEve" +
            "ntDelayMinutesResponse")]
        System.IAsyncResult BeginGetElvolioExportEventDelayMinutes(System.AsyncCallback callback, object asyncState);
        
        int EndGetElvolioExportEventDelayMinutes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportEvent" +
            "DelayMinutes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportEve" +
            "ntDelayMinutesResponse")]
        void SetElvolioExportEventDelayMinutes(int minutes);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportEvent" +
            "DelayMinutes", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportEve" +
            "ntDelayMinutesResponse")]
        System.IAsyncResult BeginSetElvolioExportEventDelayMinutes(int minutes, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportEventDelayMinutes(System.IAsyncResult result);
        #endregion

        #region Generic AppSettings
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAppSettings" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAppSettingsResponse" +
            "")]
        System.Collections.Generic.Dictionary<string,string> GetAppSettings();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAppSettings" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAppSettingsResponse" +
            "")]
        System.IAsyncResult BeginGetAppSettings(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string,string> EndGetAppSettings(System.IAsyncResult result);
        #endregion

        #region Graph Data Window
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetGraphDataW" +
            "indow", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetGraphD" +
            "ataWindowResponse")]
        int GetGraphDataWindow();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetGraphDataW" +
            "indow", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetGraphD" +
            "ataWindowResponse")]
        System.IAsyncResult BeginGetGraphDataWindow(System.AsyncCallback callback, object asyncState);
        
        int EndGetGraphDataWindow(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetGraphData" +
            "Window", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetGraphDa" +
            "taWindowResponse")]
        void SetGraphDataWindow(int graphDataWindow);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetGraphData" +
            "Window", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetGraphDa" +
            "taWindowResponse")]
        System.IAsyncResult BeginSetGraphDataWindow(int graphDataWindow, System.AsyncCallback callback, object asyncState);
        
        void EndSetGraphDataWindow(System.IAsyncResult result);
        #endregion

        #region Environment Variables
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetEnvironmentV" +
            "ariable", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetEnvironm" +
            "entVariableResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphTemplateType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization.InputTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.BlockInfo))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsDataTransfer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(float[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(bool[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,Osprey.Common.DataContracts.MeterMonitor[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(float[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,double[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(double[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.DateTime[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constants.ServerGatewayTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataContractBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataErrorInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.LogLevelEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.AuthorisationLevels))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.FaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.CommunicationException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.SystemException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Exception))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<decimal>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType[]))]
        void SetEnvironmentVariable(string name, object value);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetEnvironmentV" +
            "ariable", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetEnvironm" +
            "entVariableResponse")]
        System.IAsyncResult BeginSetEnvironmentVariable(string name, object value, System.AsyncCallback callback, object asyncState);
        
        void EndSetEnvironmentVariable(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetEnvironmentV" +
            "ariable", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetEnvironm" +
            "entVariableResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.GraphTemplateType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization.InputTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.HarmonicLinearization))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,Osprey.Common.DataContracts.MeterMonitor[]>))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.BlockInfo))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsDataTransfer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(float[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(bool[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(int[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(float[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,int>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[][]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,double[]>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(double[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.DateTime[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string,bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Constants.ServerGatewayTypes))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataContractBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.DataErrorInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.LogLevelEnum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Framework.AuthorisationLevels))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.FaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceModel.CommunicationException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultCodeData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.SystemException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Exception))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<decimal>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        object GetEnvironmentVariable(string name, object defaultValue);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetEnvironmentV" +
            "ariable", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetEnvironm" +
            "entVariableResponse")]
        System.IAsyncResult BeginGetEnvironmentVariable(string name, object defaultValue, System.AsyncCallback callback, object asyncState);
        
        object EndGetEnvironmentVariable(System.IAsyncResult result);
        #endregion

        #region Generic Security
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateMeterU" +
            "ser", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/Authentica" +
            "teMeterUserResponse")]
        void AuthenticateMeterUser(Osprey.Common.DataContracts.UserAuthentication user);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateMeterU" +
            "ser", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/Authentica" +
            "teMeterUserResponse")]
        System.IAsyncResult BeginAuthenticateMeterUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState);
        
        void EndAuthenticateMeterUser(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateOspre" +
            "yUser", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/Authenticat" +
            "eOspreyUserResponse")]
        void AuthenticateOspreyUser(Osprey.Common.DataContracts.UserAuthentication user);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateOspre" +
            "yUser", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/Authenticat" +
            "eOspreyUserResponse")]
        System.IAsyncResult BeginAuthenticateOspreyUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState);
        
        void EndAuthenticateOspreyUser(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/LogoutOspreyAndMete" +
            "rUsers", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/LogoutOspreyA" +
            "ndMeterUsersResponse")]
        void LogoutOspreyAndMeterUsers();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/LogoutOspreyAndMete" +
            "rUsers", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/LogoutOspreyA" +
            "ndMeterUsersResponse")]
        System.IAsyncResult BeginLogoutOspreyAndMeterUsers(System.AsyncCallback callback, object asyncState);
        
        void EndLogoutOspreyAndMeterUsers(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/IsOspreyUserAdmini" +
            "strator", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/IsOspreyUserA" +
            "dministratorResponse")]
        bool IsOspreyUserAdministrator(Osprey.Common.DataContracts.UserAuthentication user);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/IsOspreyUserAdmini" +
            "strator", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/IsOspreyUserA" +
            "dministratorResponse")]
        System.IAsyncResult BeginIsOspreyUserAdministrator(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState);
        
        bool EndIsOspreyUserAdministrator(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetUserAuthentica" +
            "tion", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetUserA" +
            "uthenticationResponse")]
        Osprey.Common.DataContracts.UserAuthentication GetUserAuthentication();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetUserAuthentica" +
            "tion", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetUserA" +
            "uthenticationResponse")]
        System.IAsyncResult BeginGetUserAuthentication(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.UserAuthentication EndGetUserAuthentication(System.IAsyncResult result);
        #endregion

        #region Logging
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetCurrentLogLevel" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetCurrentLogLevelR" +
            "esponse")]
        Osprey.Common.DataContracts.Framework.LogLevelEnum GetCurrentLogLevel();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetCurrentLogLevel" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetCurrentLogLevelR" +
            "esponse")]
        System.IAsyncResult BeginGetCurrentLogLevel(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Framework.LogLevelEnum EndGetCurrentLogLevel(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetCurrentLogLevel" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetCurrentLogLevelR" +
            "esponse")]
        void SetCurrentLogLevel(Osprey.Common.DataContracts.Framework.LogLevelEnum level);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetCurrentLogLevel" +
            "", ReplyAction="http://www.vendor.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetCurrentLogLevelR" +
            "esponse")]
        System.IAsyncResult BeginSetCurrentLogLevel(Osprey.Common.DataContracts.Framework.LogLevelEnum level, System.AsyncCallback callback, object asyncState);
        
        void EndSetCurrentLogLevel(System.IAsyncResult result);
        #endregion
    }
}
