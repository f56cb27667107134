#pragma warning disable 1591

namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {
        
        private BeginOperationDelegate onBeginGetMetersDelegate;
        
        private EndOperationDelegate onEndGetMetersDelegate;
        
        private System.Threading.SendOrPostCallback onGetMetersCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterPointMeterDelegate;
        
        private EndOperationDelegate onEndGetMeterPointMeterDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterPointMeterCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterDelegate;
        
        private EndOperationDelegate onEndGetMeterDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterCompletedDelegate;
        
        private BeginOperationDelegate onBeginCheckOnlineStatusDelegate;
        
        private EndOperationDelegate onEndCheckOnlineStatusDelegate;
        
        private System.Threading.SendOrPostCallback onCheckOnlineStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOnlineMeterClientsDelegate;
        
        private EndOperationDelegate onEndGetOnlineMeterClientsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOnlineMeterClientsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOnlineMeterClientIdDelegate;
        
        private EndOperationDelegate onEndGetOnlineMeterClientIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetOnlineMeterClientIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAllOnlineMeterClientSerialNumbersDelegate;
        
        private EndOperationDelegate onEndGetAllOnlineMeterClientSerialNumbersDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllOnlineMeterClientSerialNumbersCompletedDelegate;
        
        private BeginOperationDelegate onBeginMapMeterSideToMeterPointDelegate;
        
        private EndOperationDelegate onEndMapMeterSideToMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onMapMeterSideToMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginDownloadMeterDataDelegate;
        
        private EndOperationDelegate onEndDownloadMeterDataDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadMeterDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginDownloadSelectiveMeterDataDelegate;
        
        private EndOperationDelegate onEndDownloadSelectiveMeterDataDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadSelectiveMeterDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginDownloadMeterTelemetryDataDelegate;
        
        private EndOperationDelegate onEndDownloadMeterTelemetryDataDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadMeterTelemetryDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddMeterFromMeterFileDelegate;
        
        private EndOperationDelegate onEndAddMeterFromMeterFileDelegate;
        
        private System.Threading.SendOrPostCallback onAddMeterFromMeterFileCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterSerialFromMeterFileDelegate;
        
        private EndOperationDelegate onEndGetMeterSerialFromMeterFileDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterSerialFromMeterFileCompletedDelegate;
        
        private BeginOperationDelegate onBeginImportMeterDataDelegate;
        
        private EndOperationDelegate onEndImportMeterDataDelegate;
        
        private System.Threading.SendOrPostCallback onImportMeterDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginImportMeterPointsDelegate;
        
        private EndOperationDelegate onEndImportMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onImportMeterPointsCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateMeterDelegate;
        
        private EndOperationDelegate onEndUpdateMeterDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateMeterCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterWithSerialNumberDelegate;
        
        private EndOperationDelegate onEndGetMeterWithSerialNumberDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterWithSerialNumberCompletedDelegate;
        
        private BeginOperationDelegate onBeginListSegmentsForMeterDelegate;
        
        private EndOperationDelegate onEndListSegmentsForMeterDelegate;
        
        private System.Threading.SendOrPostCallback onListSegmentsForMeterCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetMeterDataHighwaterMarksDelegate;
        
        private EndOperationDelegate onEndSetMeterDataHighwaterMarksDelegate;
        
        private System.Threading.SendOrPostCallback onSetMeterDataHighwaterMarksCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetHMIEnabledDelegate;
        
        private EndOperationDelegate onEndSetHMIEnabledDelegate;
        
        private System.Threading.SendOrPostCallback onSetHMIEnabledCompletedDelegate;
        
        private BeginOperationDelegate onBeginEnableSSHDelegate;
        
        private EndOperationDelegate onEndEnableSSHDelegate;
        
        private System.Threading.SendOrPostCallback onEnableSSHCompletedDelegate;
        
        private BeginOperationDelegate onBeginEnableTelnetDelegate;
        
        private EndOperationDelegate onEndEnableTelnetDelegate;
        
        private System.Threading.SendOrPostCallback onEnableTelnetCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetConnectedMeterMeterPointsDelegate;
        
        private EndOperationDelegate onEndGetConnectedMeterMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetConnectedMeterMeterPointsCompletedDelegate;
        
        private BeginOperationDelegate onBeginRestartStorerDelegate;
        
        private EndOperationDelegate onEndRestartStorerDelegate;
        
        private System.Threading.SendOrPostCallback onRestartStorerCompletedDelegate;
        
        private BeginOperationDelegate onBeginRestartMeterGatewayDelegate;
        
        private EndOperationDelegate onEndRestartMeterGatewayDelegate;
        
        private System.Threading.SendOrPostCallback onRestartMeterGatewayCompletedDelegate;
        
        private BeginOperationDelegate onBeginResetInstrumentDelegate;
        
        private EndOperationDelegate onEndResetInstrumentDelegate;
        
        private System.Threading.SendOrPostCallback onResetInstrumentCompletedDelegate;
        
        private BeginOperationDelegate onBeginRestartInstrumentDelegate;
        
        private EndOperationDelegate onEndRestartInstrumentDelegate;
        
        private System.Threading.SendOrPostCallback onRestartInstrumentCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetFirmwareFilePackagesDelegate;
        
        private EndOperationDelegate onEndGetFirmwareFilePackagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetFirmwareFilePackagesCompletedDelegate;
        
        private BeginOperationDelegate onBeginPerformOpkgCommandDelegate;
        
        private EndOperationDelegate onEndPerformOpkgCommandDelegate;
        
        private System.Threading.SendOrPostCallback onPerformOpkgCommandCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOpkgPackageVersionsDelegate;
        
        private EndOperationDelegate onEndGetOpkgPackageVersionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOpkgPackageVersionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteOpkgPackageCacheDelegate;
        
        private EndOperationDelegate onEndDeleteOpkgPackageCacheDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteOpkgPackageCacheCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetNetworkInfoDelegate;
        
        private EndOperationDelegate onEndGetNetworkInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetNetworkInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetNetworkInfoDelegate;
        
        private EndOperationDelegate onEndSetNetworkInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSetNetworkInfoCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMiscellaneousSettingsDelegate;
        
        private EndOperationDelegate onEndGetMiscellaneousSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMiscellaneousSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetMiscellaneousSettingsDelegate;
        
        private EndOperationDelegate onEndSetMiscellaneousSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetMiscellaneousSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetRegistrationStatusDelegate;
        
        private EndOperationDelegate onEndGetRegistrationStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegistrationStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetRegistrationSettingsDelegate;
        
        private EndOperationDelegate onEndSetRegistrationSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetRegistrationSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetInstrumentSettingsDelegate;
        
        private EndOperationDelegate onEndGetInstrumentSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetInstrumentSettingsDelegate;
        
        private EndOperationDelegate onEndSetInstrumentSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstrumentSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetInstrumentStatusDelegate;
        
        private EndOperationDelegate onEndGetInstrumentStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetInstrumentEnvironmentVariableDelegate;
        
        private EndOperationDelegate onEndGetInstrumentEnvironmentVariableDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentEnvironmentVariableCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetInstrumentEnvironmentVariableDelegate;
        
        private EndOperationDelegate onEndSetInstrumentEnvironmentVariableDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstrumentEnvironmentVariableCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetUserAuthenticationDelegate;
        
        private EndOperationDelegate onEndSetUserAuthenticationDelegate;
        
        private System.Threading.SendOrPostCallback onSetUserAuthenticationCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetStandalonePasswordDelegate;
        
        private EndOperationDelegate onEndSetStandalonePasswordDelegate;
        
        private System.Threading.SendOrPostCallback onSetStandalonePasswordCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetSNMPServerDelegate;
        
        private EndOperationDelegate onEndSetSNMPServerDelegate;
        
        private System.Threading.SendOrPostCallback onSetSNMPServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetRadiusServerDelegate;
        
        private EndOperationDelegate onEndSetRadiusServerDelegate;
        
        private System.Threading.SendOrPostCallback onSetRadiusServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetInactivityPeriodDelegate;
        
        private EndOperationDelegate onEndSetInactivityPeriodDelegate;
        
        private System.Threading.SendOrPostCallback onSetInactivityPeriodCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetInstrumentAuthenticationModelDelegate;
        
        private EndOperationDelegate onEndSetInstrumentAuthenticationModelDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstrumentAuthenticationModelCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetInstrumentUsersDelegate;
        
        private EndOperationDelegate onEndGetInstrumentUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteInstrumentUsersDelegate;
        
        private EndOperationDelegate onEndDeleteInstrumentUsersDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteInstrumentUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginConnectWithDefaultFleetPasswordDelegate;
        
        private EndOperationDelegate onEndConnectWithDefaultFleetPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onConnectWithDefaultFleetPasswordCompletedDelegate;
        
        private BeginOperationDelegate onBeginUploadNewDNPClassListDelegate;
        
        private EndOperationDelegate onEndUploadNewDNPClassListDelegate;
        
        private System.Threading.SendOrPostCallback onUploadNewDNPClassListCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteMeterDelegate;
        
        private EndOperationDelegate onEndDeleteMeterDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMeterCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteUnusedMetersDelegate;
        
        private EndOperationDelegate onEndDeleteUnusedMetersDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteUnusedMetersCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteMeterDbDelegate;
        
        private EndOperationDelegate onEndDeleteMeterDbDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMeterDbCompletedDelegate;
        
        private BeginOperationDelegate onBeginEnableModemDelegate;
        
        private EndOperationDelegate onEndEnableModemDelegate;
        
        private System.Threading.SendOrPostCallback onEnableModemCompletedDelegate;
        
        private BeginOperationDelegate onBeginDisableModemDelegate;
        
        private EndOperationDelegate onEndDisableModemDelegate;
        
        private System.Threading.SendOrPostCallback onDisableModemCompletedDelegate;
        
        private BeginOperationDelegate onBeginEnableWifiAccessPointDelegate;
        
        private EndOperationDelegate onEndEnableWifiAccessPointDelegate;
        
        private System.Threading.SendOrPostCallback onEnableWifiAccessPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginEnableWifiInfrastructureDelegate;
        
        private EndOperationDelegate onEndEnableWifiInfrastructureDelegate;
        
        private System.Threading.SendOrPostCallback onEnableWifiInfrastructureCompletedDelegate;
        
        private BeginOperationDelegate onBeginDisableWifiDelegate;
        
        private EndOperationDelegate onEndDisableWifiDelegate;
        
        private System.Threading.SendOrPostCallback onDisableWifiCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetBillingCalibrationModeDelegate;
        
        private EndOperationDelegate onEndSetBillingCalibrationModeDelegate;
        
        private System.Threading.SendOrPostCallback onSetBillingCalibrationModeCompletedDelegate;
        
        public MeterServiceClient() {
        }
        
        public MeterServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MeterServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public event System.EventHandler<GetMetersCompletedEventArgs> GetMetersCompleted;

        public event System.EventHandler<GetMeterPointMeterCompletedEventArgs> GetMeterPointMeterCompleted;

        public event System.EventHandler<GetMeterCompletedEventArgs> GetMeterCompleted;

        public event System.EventHandler<CheckOnlineStatusCompletedEventArgs> CheckOnlineStatusCompleted;

        public event System.EventHandler<GetOnlineMeterClientsCompletedEventArgs> GetOnlineMeterClientsCompleted;

        public event System.EventHandler<GetOnlineMeterClientIdCompletedEventArgs> GetOnlineMeterClientIdCompleted;

        public event System.EventHandler<GetAllOnlineMeterClientSerialNumbersCompletedEventArgs> GetAllOnlineMeterClientSerialNumbersCompleted;

        public event System.EventHandler<MapMeterSideToMeterPointCompletedEventArgs> MapMeterSideToMeterPointCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DownloadMeterDataCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DownloadSelectiveMeterDataCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DownloadMeterTelemetryDataCompleted;

        public event System.EventHandler<AddMeterFromMeterFileCompletedEventArgs> AddMeterFromMeterFileCompleted;

        public event System.EventHandler<GetMeterSerialFromMeterFileCompletedEventArgs> GetMeterSerialFromMeterFileCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ImportMeterDataCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ImportMeterPointsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateMeterCompleted;

        public event System.EventHandler<GetMeterWithSerialNumberCompletedEventArgs> GetMeterWithSerialNumberCompleted;

        public event System.EventHandler<ListSegmentsForMeterCompletedEventArgs> ListSegmentsForMeterCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetMeterDataHighwaterMarksCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetHMIEnabledCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EnableSSHCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EnableTelnetCompleted;

        public event System.EventHandler<GetConnectedMeterMeterPointsCompletedEventArgs> GetConnectedMeterMeterPointsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestartStorerCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestartMeterGatewayCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ResetInstrumentCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestartInstrumentCompleted;

        public event System.EventHandler<GetFirmwareFilePackagesCompletedEventArgs> GetFirmwareFilePackagesCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PerformOpkgCommandCompleted;

        public event System.EventHandler<GetOpkgPackageVersionsCompletedEventArgs> GetOpkgPackageVersionsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteOpkgPackageCacheCompleted;

        public event System.EventHandler<GetNetworkInfoCompletedEventArgs> GetNetworkInfoCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNetworkInfoCompleted;

        public event System.EventHandler<GetMiscellaneousSettingsCompletedEventArgs> GetMiscellaneousSettingsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetMiscellaneousSettingsCompleted;

        public event System.EventHandler<GetRegistrationStatusCompletedEventArgs> GetRegistrationStatusCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetRegistrationSettingsCompleted;

        public event System.EventHandler<GetInstrumentSettingsCompletedEventArgs> GetInstrumentSettingsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetInstrumentSettingsCompleted;

        public event System.EventHandler<GetInstrumentStatusCompletedEventArgs> GetInstrumentStatusCompleted;

        public event System.EventHandler<GetInstrumentEnvironmentVariableCompletedEventArgs> GetInstrumentEnvironmentVariableCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetInstrumentEnvironmentVariableCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetUserAuthenticationCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetStandalonePasswordCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSNMPServerCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetRadiusServerCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetInactivityPeriodCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetInstrumentAuthenticationModelCompleted;

        public event System.EventHandler<GetInstrumentUsersCompletedEventArgs> GetInstrumentUsersCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteInstrumentUsersCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ConnectWithDefaultFleetPasswordCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UploadNewDNPClassListCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteMeterCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteUnusedMetersCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteMeterDbCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EnableModemCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DisableModemCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EnableWifiAccessPointCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> EnableWifiInfrastructureCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DisableWifiCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetBillingCalibrationModeCompleted;
        
        public Osprey.Common.DataContracts.Meter[] GetMeters() {
            return base.Channel.GetMeters();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeters(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeters(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Meter[] EndGetMeters(System.IAsyncResult result) {
            return base.Channel.EndGetMeters(result);
        }
        
        private System.IAsyncResult OnBeginGetMeters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetMeters(callback, asyncState);
        }
        
        private object[] OnEndGetMeters(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter[] retVal = this.EndGetMeters(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMetersCompleted(object state) {
            if ((this.GetMetersCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMetersCompleted(this, new GetMetersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMetersAsync() {
            this.GetMetersAsync(null);
        }
        
        public void GetMetersAsync(object userState) {
            if ((this.onBeginGetMetersDelegate == null)) {
                this.onBeginGetMetersDelegate = new BeginOperationDelegate(this.OnBeginGetMeters);
            }
            if ((this.onEndGetMetersDelegate == null)) {
                this.onEndGetMetersDelegate = new EndOperationDelegate(this.OnEndGetMeters);
            }
            if ((this.onGetMetersCompletedDelegate == null)) {
                this.onGetMetersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetersCompleted);
            }
            base.InvokeAsync(this.onBeginGetMetersDelegate, null, this.onEndGetMetersDelegate, this.onGetMetersCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.Meter GetMeterPointMeter(int meterPointId) {
            return base.Channel.GetMeterPointMeter(meterPointId);
        }
    }
}

#pragma warning restore 1591
