namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.jaltenia.example/Osprey/Meter/1.0.3", ConfigurationName="OspreyLightServiceReference.MeterService")]
    public interface MeterService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeters", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMetersResponse")]
        Osprey.Common.DataContracts.Meter[] GetMeters();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeters", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMetersResponse")]
        System.IAsyncResult BeginGetMeters(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Meter[] EndGetMeters(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterPointMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterPointMeterResponse")]
        Osprey.Common.DataContracts.Meter GetMeterPointMeter(int meterPointId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterPointMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterPointMeterResponse")]
        System.IAsyncResult BeginGetMeterPointMeter(int meterPointId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Meter EndGetMeterPointMeter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterResponse")]
        Osprey.Common.DataContracts.Meter GetMeter(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterResponse")]
        System.IAsyncResult BeginGetMeter(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Meter EndGetMeter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/CheckOnlineStatus", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/CheckOnlineStatusResponse")]
        bool CheckOnlineStatus(Osprey.Common.DataContracts.Meter meter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/CheckOnlineStatus", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/CheckOnlineStatusResponse")]
        System.IAsyncResult BeginCheckOnlineStatus(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState);
        
        bool EndCheckOnlineStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClients", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClientsResponse")]
        Osprey.Common.DataContracts.InstrumentInfo[] GetOnlineMeterClients();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClients", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClientsResponse")]
        System.IAsyncResult BeginGetOnlineMeterClients(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.InstrumentInfo[] EndGetOnlineMeterClients(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClientId", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClientIdResponse")]
        int GetOnlineMeterClientId(string serial);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClientId", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOnlineMeterClientIdResponse")]
        System.IAsyncResult BeginGetOnlineMeterClientId(string serial, System.AsyncCallback callback, object asyncState);
        
        int EndGetOnlineMeterClientId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetAllOnlineMeterClientSerialNumbers" +
            "", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetAllOnlineMeterClientSerialNumbersResponse")]
        string[] GetAllOnlineMeterClientSerialNumbers();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetAllOnlineMeterClientSerialNumbers" +
            "", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetAllOnlineMeterClientSerialNumbersResponse")]
        System.IAsyncResult BeginGetAllOnlineMeterClientSerialNumbers(System.AsyncCallback callback, object asyncState);
        
        string[] EndGetAllOnlineMeterClientSerialNumbers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/MapMeterSideToMeterPoint", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/MapMeterSideToMeterPointResponse")]
        System.Collections.Generic.Dictionary<string, string> MapMeterSideToMeterPoint(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/MapMeterSideToMeterPoint", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/MapMeterSideToMeterPointResponse")]
        System.IAsyncResult BeginMapMeterSideToMeterPoint(int meterId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, string> EndMapMeterSideToMeterPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterDataResponse")]
        void DownloadMeterData(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterDataResponse")]
        System.IAsyncResult BeginDownloadMeterData(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState);
        
        void EndDownloadMeterData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadSelectiveMeterData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadSelectiveMeterDataResponse")]
        void DownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadSelectiveMeterData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadSelectiveMeterDataResponse")]
        System.IAsyncResult BeginDownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState);
        
        void EndDownloadSelectiveMeterData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterTelemetryData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterTelemetryDataResponse")]
        void DownloadMeterTelemetryData(string serviceClientId, int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterTelemetryData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DownloadMeterTelemetryDataResponse")]
        System.IAsyncResult BeginDownloadMeterTelemetryData(string serviceClientId, int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDownloadMeterTelemetryData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/AddMeterFromMeterFile", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/AddMeterFromMeterFileResponse")]
        Osprey.Common.DataContracts.Meter AddMeterFromMeterFile(byte[] meterFile, int serviceProviderId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/AddMeterFromMeterFile", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/AddMeterFromMeterFileResponse")]
        System.IAsyncResult BeginAddMeterFromMeterFile(byte[] meterFile, int serviceProviderId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Meter EndAddMeterFromMeterFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterSerialFromMeterFile", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterSerialFromMeterFileResponse")]
        string GetMeterSerialFromMeterFile(byte[] meterFile);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterSerialFromMeterFile", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterSerialFromMeterFileResponse")]
        System.IAsyncResult BeginGetMeterSerialFromMeterFile(byte[] meterFile, System.AsyncCallback callback, object asyncState);
        
        string EndGetMeterSerialFromMeterFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterDataResponse")]
        void ImportMeterData(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterData", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterDataResponse")]
        System.IAsyncResult BeginImportMeterData(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState);
        
        void EndImportMeterData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterPoints", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterPointsResponse")]
        void ImportMeterPoints(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterPoints", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ImportMeterPointsResponse")]
        System.IAsyncResult BeginImportMeterPoints(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName, System.AsyncCallback callback, object asyncState);
        
        void EndImportMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UpdateMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UpdateMeterResponse")]
        void UpdateMeter(int id, string transParameter, bool autoConnect);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UpdateMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UpdateMeterResponse")]
        System.IAsyncResult BeginUpdateMeter(int id, string transParameter, bool autoConnect, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateMeter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterWithSerialNumber", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterWithSerialNumberResponse")]
        Osprey.Common.DataContracts.Meter GetMeterWithSerialNumber(string serialNumber);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterWithSerialNumber", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMeterWithSerialNumberResponse")]
        System.IAsyncResult BeginGetMeterWithSerialNumber(string serialNumber, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Meter EndGetMeterWithSerialNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ListSegmentsForMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ListSegmentsForMeterResponse")]
        Osprey.Common.DataContracts.DataSegment[] ListSegmentsForMeter(int meterId, string meterPointName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ListSegmentsForMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ListSegmentsForMeterResponse")]
        System.IAsyncResult BeginListSegmentsForMeter(int meterId, string meterPointName, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.DataSegment[] EndListSegmentsForMeter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMeterDataHighwaterMarks", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMeterDataHighwaterMarksResponse")]
        void SetMeterDataHighwaterMarks(int meterID, System.DateTime timestampUtc);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMeterDataHighwaterMarks", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMeterDataHighwaterMarksResponse")]
        System.IAsyncResult BeginSetMeterDataHighwaterMarks(int meterID, System.DateTime timestampUtc, System.AsyncCallback callback, object asyncState);
        
        void EndSetMeterDataHighwaterMarks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetHMIEnabled", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetHMIEnabledResponse")]
        void SetHMIEnabled(int meterId, bool enable);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetHMIEnabled", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetHMIEnabledResponse")]
        System.IAsyncResult BeginSetHMIEnabled(int meterId, bool enable, System.AsyncCallback callback, object asyncState);
        
        void EndSetHMIEnabled(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableSSH", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableSSHResponse")]
        void EnableSSH(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableSSH", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableSSHResponse")]
        System.IAsyncResult BeginEnableSSH(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndEnableSSH(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableTelnet", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableTelnetResponse")]
        void EnableTelnet(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableTelnet", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableTelnetResponse")]
        System.IAsyncResult BeginEnableTelnet(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndEnableTelnet(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetConnectedMeterMeterPoints", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetConnectedMeterMeterPointsResponse")]
        System.Collections.Generic.Dictionary<string, bool> GetConnectedMeterMeterPoints(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetConnectedMeterMeterPoints", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetConnectedMeterMeterPointsResponse")]
        System.IAsyncResult BeginGetConnectedMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.Dictionary<string, bool> EndGetConnectedMeterMeterPoints(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartStorer", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartStorerResponse")]
        void RestartStorer(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartStorer", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartStorerResponse")]
        System.IAsyncResult BeginRestartStorer(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndRestartStorer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartMeterGateway", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartMeterGatewayResponse")]
        void RestartMeterGateway(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartMeterGateway", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartMeterGatewayResponse")]
        System.IAsyncResult BeginRestartMeterGateway(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndRestartMeterGateway(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ResetInstrument", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ResetInstrumentResponse")]
        void ResetInstrument(int meterId, bool isFacotryReset);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ResetInstrument", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ResetInstrumentResponse")]
        System.IAsyncResult BeginResetInstrument(int meterId, bool isFacotryReset, System.AsyncCallback callback, object asyncState);
        
        void EndResetInstrument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartInstrument", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartInstrumentResponse")]
        void RestartInstrument(Osprey.Common.DataContracts.Meter meter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartInstrument", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/RestartInstrumentResponse")]
        System.IAsyncResult BeginRestartInstrument(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState);
        
        void EndRestartInstrument(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetFirmwareFilePackages", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetFirmwareFilePackagesResponse")]
        Osprey.Common.DataContracts.OpkgPackageVersionInfo[] GetFirmwareFilePackages(string firmwareFilePath, string packagePassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetFirmwareFilePackages", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetFirmwareFilePackagesResponse")]
        System.IAsyncResult BeginGetFirmwareFilePackages(string firmwareFilePath, string packagePassword, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.OpkgPackageVersionInfo[] EndGetFirmwareFilePackages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/PerformOpkgCommand", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/PerformOpkgCommandResponse")]
        void PerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/PerformOpkgCommand", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/PerformOpkgCommandResponse")]
        System.IAsyncResult BeginPerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword, System.AsyncCallback callback, object asyncState);
        
        void EndPerformOpkgCommand(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOpkgPackageVersions", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOpkgPackageVersionsResponse")]
        Osprey.Common.DataContracts.OpkgPackageVersionInfo[] GetOpkgPackageVersions(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOpkgPackageVersions", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetOpkgPackageVersionsResponse")]
        System.IAsyncResult BeginGetOpkgPackageVersions(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.OpkgPackageVersionInfo[] EndGetOpkgPackageVersions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteOpkgPackageCache", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteOpkgPackageCacheResponse")]
        void DeleteOpkgPackageCache(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteOpkgPackageCache", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteOpkgPackageCacheResponse")]
        System.IAsyncResult BeginDeleteOpkgPackageCache(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteOpkgPackageCache(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetNetworkInfo", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetNetworkInfoResponse")]
        Osprey.Common.DataContracts.NetworkInfo GetNetworkInfo(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetNetworkInfo", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetNetworkInfoResponse")]
        System.IAsyncResult BeginGetNetworkInfo(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.NetworkInfo EndGetNetworkInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetNetworkInfo", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetNetworkInfoResponse")]
        void SetNetworkInfo(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetNetworkInfo", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetNetworkInfoResponse")]
        System.IAsyncResult BeginSetNetworkInfo(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo, System.AsyncCallback callback, object asyncState);
        
        void EndSetNetworkInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMiscellaneousSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMiscellaneousSettingsResponse")]
        Osprey.Common.DataContracts.MiscellaneousSettings GetMiscellaneousSettings(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMiscellaneousSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetMiscellaneousSettingsResponse")]
        System.IAsyncResult BeginGetMiscellaneousSettings(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MiscellaneousSettings EndGetMiscellaneousSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMiscellaneousSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMiscellaneousSettingsResponse")]
        void SetMiscellaneousSettings(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMiscellaneousSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetMiscellaneousSettingsResponse")]
        System.IAsyncResult BeginSetMiscellaneousSettings(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings, System.AsyncCallback callback, object asyncState);
        
        void EndSetMiscellaneousSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetRegistrationStatus", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetRegistrationStatusResponse")]
        Osprey.Common.DataContracts.RegistrationStatus GetRegistrationStatus(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetRegistrationStatus", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetRegistrationStatusResponse")]
        System.IAsyncResult BeginGetRegistrationStatus(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.RegistrationStatus EndGetRegistrationStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRegistrationSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRegistrationSettingsResponse")]
        void SetRegistrationSettings(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRegistrationSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRegistrationSettingsResponse")]
        System.IAsyncResult BeginSetRegistrationSettings(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings, System.AsyncCallback callback, object asyncState);
        
        void EndSetRegistrationSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentSettingsResponse")]
        Osprey.Common.DataContracts.InstrumentSettings GetInstrumentSettings(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentSettingsResponse")]
        System.IAsyncResult BeginGetInstrumentSettings(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.InstrumentSettings EndGetInstrumentSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentSettingsResponse")]
        void SetInstrumentSettings(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentSettings", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentSettingsResponse")]
        System.IAsyncResult BeginSetInstrumentSettings(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings, System.AsyncCallback callback, object asyncState);
        
        void EndSetInstrumentSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentStatus", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentStatusResponse")]
        Osprey.Common.DataContracts.InstrumentStatusInfo GetInstrumentStatus(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentStatus", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentStatusResponse")]
        System.IAsyncResult BeginGetInstrumentStatus(int meterId, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.InstrumentStatusInfo EndGetInstrumentStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentEnvironmentVariable", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentEnvironmentVariableResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter[]))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.SystemException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Exception))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<decimal>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType[]))]
        object GetInstrumentEnvironmentVariable(int meterId, string name);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentEnvironmentVariable", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentEnvironmentVariableResponse")]
        System.IAsyncResult BeginGetInstrumentEnvironmentVariable(int meterId, string name, System.AsyncCallback callback, object asyncState);
        
        object EndGetInstrumentEnvironmentVariable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentEnvironmentVariable", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentEnvironmentVariableResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChart[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GraphTemplateChartParameter[]))]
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
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FaultExceptionFaultReasonData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.SystemException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Exception))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Nullable<decimal>[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportCriteria))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Osprey.Common.DataContracts.Reporting.ReportType[]))]
        void SetInstrumentEnvironmentVariable(int meterId, string name, object value);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentEnvironmentVariable", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentEnvironmentVariableResponse")]
        System.IAsyncResult BeginSetInstrumentEnvironmentVariable(int meterId, string name, object value, System.AsyncCallback callback, object asyncState);
        
        void EndSetInstrumentEnvironmentVariable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetUserAuthentication", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetUserAuthenticationResponse")]
        void SetUserAuthentication(int[] meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetUserAuthentication", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetUserAuthenticationResponse")]
        System.IAsyncResult BeginSetUserAuthentication(int[] meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel, System.AsyncCallback callback, object asyncState);
        
        void EndSetUserAuthentication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetStandalonePassword", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetStandalonePasswordResponse")]
        void SetStandalonePassword(int[] meterIds, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetStandalonePassword", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetStandalonePasswordResponse")]
        System.IAsyncResult BeginSetStandalonePassword(int[] meterIds, string password, System.AsyncCallback callback, object asyncState);
        
        void EndSetStandalonePassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetSNMPServer", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetSNMPServerResponse")]
        void SetSNMPServer(int[] meterIds, string ipAddress, ushort port, bool enable);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetSNMPServer", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetSNMPServerResponse")]
        System.IAsyncResult BeginSetSNMPServer(int[] meterIds, string ipAddress, ushort port, bool enable, System.AsyncCallback callback, object asyncState);
        
        void EndSetSNMPServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRadiusServer", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRadiusServerResponse")]
        void SetRadiusServer(int[] meterIds, string radiusServer, string radiusPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRadiusServer", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetRadiusServerResponse")]
        System.IAsyncResult BeginSetRadiusServer(int[] meterIds, string radiusServer, string radiusPassword, System.AsyncCallback callback, object asyncState);
        
        void EndSetRadiusServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInactivityPeriod", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInactivityPeriodResponse")]
        void SetInactivityPeriod(int[] meterIds, uint periodSeconds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInactivityPeriod", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInactivityPeriodResponse")]
        System.IAsyncResult BeginSetInactivityPeriod(int[] meterIds, uint periodSeconds, System.AsyncCallback callback, object asyncState);
        
        void EndSetInactivityPeriod(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentAuthenticationModel", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentAuthenticationModelResponse")]
        void SetInstrumentAuthenticationModel(int[] meterIds, bool enable);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentAuthenticationModel", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetInstrumentAuthenticationModelResponse")]
        System.IAsyncResult BeginSetInstrumentAuthenticationModel(int[] meterIds, bool enable, System.AsyncCallback callback, object asyncState);
        
        void EndSetInstrumentAuthenticationModel(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentUsers", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentUsersResponse")]
        string[] GetInstrumentUsers(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentUsers", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/GetInstrumentUsersResponse")]
        System.IAsyncResult BeginGetInstrumentUsers(int meterId, System.AsyncCallback callback, object asyncState);
        
        string[] EndGetInstrumentUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteInstrumentUsers", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteInstrumentUsersResponse")]
        void DeleteInstrumentUsers(int[] meterIds, string[] usernames);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteInstrumentUsers", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteInstrumentUsersResponse")]
        System.IAsyncResult BeginDeleteInstrumentUsers(int[] meterIds, string[] usernames, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteInstrumentUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ConnectWithDefaultFleetPassword", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ConnectWithDefaultFleetPasswordResponse")]
        void ConnectWithDefaultFleetPassword(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ConnectWithDefaultFleetPassword", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/ConnectWithDefaultFleetPasswordResponse")]
        System.IAsyncResult BeginConnectWithDefaultFleetPassword(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndConnectWithDefaultFleetPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UploadNewDNPClassList", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UploadNewDNPClassListResponse")]
        void UploadNewDNPClassList(int meterId, string filename);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UploadNewDNPClassList", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/UploadNewDNPClassListResponse")]
        System.IAsyncResult BeginUploadNewDNPClassList(int meterId, string filename, System.AsyncCallback callback, object asyncState);
        
        void EndUploadNewDNPClassList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeterResponse")]
        void DeleteMeter(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeter", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeterResponse")]
        System.IAsyncResult BeginDeleteMeter(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteMeter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteUnusedMeters", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteUnusedMetersResponse")]
        void DeleteUnusedMeters();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteUnusedMeters", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteUnusedMetersResponse")]
        System.IAsyncResult BeginDeleteUnusedMeters(System.AsyncCallback callback, object asyncState);
        
        void EndDeleteUnusedMeters(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeterDb", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeterDbResponse")]
        void DeleteMeterDb(int meterId, Osprey.Common.DataContracts.MeterDatabases db);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeterDb", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DeleteMeterDbResponse")]
        System.IAsyncResult BeginDeleteMeterDb(int meterId, Osprey.Common.DataContracts.MeterDatabases db, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteMeterDb(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableModem", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableModemResponse")]
        void EnableModem(int meterId, string apn, string watchdogIp);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableModem", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableModemResponse")]
        System.IAsyncResult BeginEnableModem(int meterId, string apn, string watchdogIp, System.AsyncCallback callback, object asyncState);
        
        void EndEnableModem(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableModem", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableModemResponse")]
        void DisableModem(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableModem", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableModemResponse")]
        System.IAsyncResult BeginDisableModem(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDisableModem(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiAccessPoint", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiAccessPointResponse")]
        void EnableWifiAccessPoint(int meterId, string ssid, string passphrase);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiAccessPoint", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiAccessPointResponse")]
        System.IAsyncResult BeginEnableWifiAccessPoint(int meterId, string ssid, string passphrase, System.AsyncCallback callback, object asyncState);
        
        void EndEnableWifiAccessPoint(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiInfrastructure", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiInfrastructureResponse")]
        void EnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiInfrastructure", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/EnableWifiInfrastructureResponse")]
        System.IAsyncResult BeginEnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress, System.AsyncCallback callback, object asyncState);
        
        void EndEnableWifiInfrastructure(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableWifi", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableWifiResponse")]
        void DisableWifi(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableWifi", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/DisableWifiResponse")]
        System.IAsyncResult BeginDisableWifi(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndDisableWifi(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetBillingCalibrationMode", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetBillingCalibrationModeResponse")]
        void SetBillingCalibrationMode(int meterId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetBillingCalibrationMode", ReplyAction="http://www.jaltenia.example/Osprey/Meter/1.0.3/MeterService/SetBillingCalibrationModeResponse")]
        System.IAsyncResult BeginSetBillingCalibrationMode(int meterId, System.AsyncCallback callback, object asyncState);
        
        void EndSetBillingCalibrationMode(System.IAsyncResult result);
    }
}
