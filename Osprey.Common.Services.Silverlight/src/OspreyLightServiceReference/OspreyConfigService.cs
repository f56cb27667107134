namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0", ConfigurationName="OspreyLightServiceReference.OspreyConfigService")]
    public interface OspreyConfigService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListConfig", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListConfigResponse")]
        System.IAsyncResult BeginListConfig(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.OspreyConfig EndListConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/UpdateConfig", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/UpdateConfigResponse")]
        System.IAsyncResult BeginUpdateConfig(Osprey.Common.DataContracts.OspreyConfig config, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListCultures", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/ListCulturesResponse")]
        System.IAsyncResult BeginListCultures(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.OspreyCulture> EndListCultures(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetOspreyParameterTree", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetOspreyParameterTreeResponse")]
        System.IAsyncResult BeginGetOspreyParameterTree(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.GraphNode EndGetOspreyParameterTree(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAutoRetrieveData", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAutoRetrieveDataResponse")]
        System.IAsyncResult BeginGetAutoRetrieveData(System.AsyncCallback callback, object asyncState);
        
        bool EndGetAutoRetrieveData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetAutoRetrieveData", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetAutoRetrieveDataResponse")]
        System.IAsyncResult BeginSetAutoRetrieveData(bool autoRetrieveData, System.AsyncCallback callback, object asyncState);
        
        void EndSetAutoRetrieveData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSyncLegacyInstrumen" +
            "tClockOnDownload", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSyncLegacyInstrumen" +
            "tClockOnDownloadResponse")]
        System.IAsyncResult BeginGetSyncLegacyInstrumentClockOnDownload(System.AsyncCallback callback, object asyncState);
        
        bool EndGetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSyncLegacyInstrumen" +
            "tClockOnDownload", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSyncLegacyInstrumen" +
            "tClockOnDownloadResponse")]
        System.IAsyncResult BeginSetSyncLegacyInstrumentClockOnDownload(bool sync, System.AsyncCallback callback, object asyncState);
        
        void EndSetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSaveDOCXReportGraphs" +
            "AsImages", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetSaveDOCXReportGraphs" +
            "AsImagesResponse")]
        System.IAsyncResult BeginGetSaveDOCXReportGraphsAsImages(System.AsyncCallback callback, object asyncState);
        
        bool EndGetSaveDOCXReportGraphsAsImages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSaveDOCXReportGraphs" +
            "AsImages", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetSaveDOCXReportGraphs" +
            "AsImagesResponse")]
        System.IAsyncResult BeginSetSaveDOCXReportGraphsAsImages(bool disableEMF, System.AsyncCallback callback, object asyncState);
        
        void EndSetSaveDOCXReportGraphsAsImages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEnabled", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEnabledResponse")]
        System.IAsyncResult BeginGetElvolioExportEnabled(System.AsyncCallback callback, object asyncState);
        
        bool EndGetElvolioExportEnabled(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportSecondary", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportSecondaryResponse")]
        System.IAsyncResult BeginGetElvolioExportSecondary(System.AsyncCallback callback, object asyncState);
        
        bool EndGetElvolioExportSecondary(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportSecondary", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportSecondaryResponse")]
        System.IAsyncResult BeginSetElvolioExportSecondary(bool exportSecondary, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportSecondary(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportPath", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportPathResponse")]
        System.IAsyncResult BeginGetElvolioExportPath(System.AsyncCallback callback, object asyncState);
        
        string EndGetElvolioExportPath(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportPath", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportPathResponse")]
        System.IAsyncResult BeginSetElvolioExportPath(string path, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportPath(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportMinutes", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportMinutesResponse")]
        System.IAsyncResult BeginGetElvolioExportMinutes(System.AsyncCallback callback, object asyncState);
        
        int EndGetElvolioExportMinutes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportMinutes", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportMinutesResponse")]
        System.IAsyncResult BeginSetElvolioExportMinutes(int minutes, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportMinutes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEventDelayMinu" +
            "tes", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetElvolioExportEventDelayMinu" +
            "tesResponse")]
        System.IAsyncResult BeginGetElvolioExportEventDelayMinutes(System.AsyncCallback callback, object asyncState);
        
        int EndGetElvolioExportEventDelayMinutes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportEventDelayMinutes", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetElvolioExportEventDelayMinutesRe" +
            "sponse")]
        System.IAsyncResult BeginSetElvolioExportEventDelayMinutes(int minutes, System.AsyncCallback callback, object asyncState);
        
        void EndSetElvolioExportEventDelayMinutes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAppSettings", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetAppSettingsResponse")]
        System.IAsyncResult BeginGetAppSettings(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, string> EndGetAppSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetGraphDataWindow", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetGraphDataWindowResponse")]
        System.IAsyncResult BeginGetGraphDataWindow(System.AsyncCallback callback, object asyncState);
        
        int EndGetGraphDataWindow(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetGraphDataWindow", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetGraphDataWindowResponse")]
        System.IAsyncResult BeginSetGraphDataWindow(int graphDataWindow, System.AsyncCallback callback, object asyncState);
        
        void EndSetGraphDataWindow(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetEnvironmentVariable", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetEnvironmentVariableResponse")]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.BlockInfo))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsDataTransfer))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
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
        System.IAsyncResult BeginSetEnvironmentVariable(string name, object value, System.AsyncCallback callback, object asyncState);
        
        void EndSetEnvironmentVariable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetEnvironmentVariable", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetEnvironmentVariableResponse")]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.BlockInfo))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.DataTables.HarmonicsDataTransfer))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(byte[]))]
        System.IAsyncResult BeginGetEnvironmentVariable(string name, object defaultValue, System.AsyncCallback callback, object asyncState);
        
        object EndGetEnvironmentVariable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateMeterUser", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateMeterUserResponse")]
        System.IAsyncResult BeginAuthenticateMeterUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState);
        
        void EndAuthenticateMeterUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateOspreyUser", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/AuthenticateOspreyUserResponse")]
        System.IAsyncResult BeginAuthenticateOspreyUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState);
        
        void EndAuthenticateOspreyUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/LogoutOspreyAndMeterUs" +
            "ers", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/LogoutOspreyAndMeterUs" +
            "ersResponse")]
        System.IAsyncResult BeginLogoutOspreyAndMeterUsers(System.AsyncCallback callback, object asyncState);
        
        void EndLogoutOspreyAndMeterUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/IsOspreyUserAdmi" +
            "nistrator", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/IsOspreyUserAdmi" +
            "nistratorResponse")]
        System.IAsyncResult BeginIsOspreyUserAdministrator(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState);
        
        bool EndIsOspreyUserAdministrator(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetUserAuthentic" +
            "ation", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetUserAuthentic" +
            "ationResponse")]
        System.IAsyncResult BeginGetUserAuthentication(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.UserAuthentication EndGetUserAuthentication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetCurrentLogLevel", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/GetCurrentLogLevelResponse")]
        System.IAsyncResult BeginGetCurrentLogLevel(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Framework.LogLevelEnum EndGetCurrentLogLevel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetCurrentLogLevel", ReplyAction="http://www.meterworks.example/Osprey/OspreyConfig/1.0.0/OspreyConfigService/SetCurrentLogLevelResponse")]
        System.IAsyncResult BeginSetCurrentLogLevel(Osprey.Common.DataContracts.Framework.LogLevelEnum level, System.AsyncCallback callback, object asyncState);
        
        void EndSetCurrentLogLevel(System.IAsyncResult result);
    }
}
