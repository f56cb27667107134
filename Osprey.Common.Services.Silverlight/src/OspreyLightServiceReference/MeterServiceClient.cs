namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System.Collections.Generic;
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetMetersDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetMetersDelegate;
        
        private System.Threading.SendOrPostCallback onGetMetersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetMeterPointMeterDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetMeterPointMeterDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterPointMeterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetMeterDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetMeterDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginCheckOnlineStatusDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndCheckOnlineStatusDelegate;
        
        private System.Threading.SendOrPostCallback onCheckOnlineStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetOnlineMeterClientsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetOnlineMeterClientsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOnlineMeterClientsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetOnlineMeterClientIdDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetOnlineMeterClientIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetOnlineMeterClientIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetAllOnlineMeterClientSerialNumbersDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetAllOnlineMeterClientSerialNumbersDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllOnlineMeterClientSerialNumbersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginMapMeterSideToMeterPointDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndMapMeterSideToMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onMapMeterSideToMeterPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDownloadMeterDataDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDownloadMeterDataDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadMeterDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDownloadSelectiveMeterDataDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDownloadSelectiveMeterDataDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadSelectiveMeterDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDownloadMeterTelemetryDataDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDownloadMeterTelemetryDataDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadMeterTelemetryDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginAddMeterFromMeterFileDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndAddMeterFromMeterFileDelegate;
        
        private System.Threading.SendOrPostCallback onAddMeterFromMeterFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetMeterSerialFromMeterFileDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetMeterSerialFromMeterFileDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterSerialFromMeterFileCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginImportMeterDataDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndImportMeterDataDelegate;
        
        private System.Threading.SendOrPostCallback onImportMeterDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginImportMeterPointsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndImportMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onImportMeterPointsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginUpdateMeterDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndUpdateMeterDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateMeterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetMeterWithSerialNumberDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetMeterWithSerialNumberDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterWithSerialNumberCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginListSegmentsForMeterDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndListSegmentsForMeterDelegate;
        
        private System.Threading.SendOrPostCallback onListSegmentsForMeterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetMeterDataHighwaterMarksDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetMeterDataHighwaterMarksDelegate;
        
        private System.Threading.SendOrPostCallback onSetMeterDataHighwaterMarksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginEnableSSHDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndEnableSSHDelegate;
        
        private System.Threading.SendOrPostCallback onEnableSSHCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginEnableTelnetDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndEnableTelnetDelegate;
        
        private System.Threading.SendOrPostCallback onEnableTelnetCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetConnectedMeterMeterPointsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetConnectedMeterMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetConnectedMeterMeterPointsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginRestartStorerDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndRestartStorerDelegate;
        
        private System.Threading.SendOrPostCallback onRestartStorerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginRestartMeterGatewayDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndRestartMeterGatewayDelegate;
        
        private System.Threading.SendOrPostCallback onRestartMeterGatewayCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginResetInstrumentDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndResetInstrumentDelegate;
        
        private System.Threading.SendOrPostCallback onResetInstrumentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginRestartInstrumentDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndRestartInstrumentDelegate;
        
        private System.Threading.SendOrPostCallback onRestartInstrumentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetFirmwareFilePackagesDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetFirmwareFilePackagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetFirmwareFilePackagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginPerformOpkgCommandDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndPerformOpkgCommandDelegate;
        
        private System.Threading.SendOrPostCallback onPerformOpkgCommandCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetOpkgPackageVersionsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetOpkgPackageVersionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOpkgPackageVersionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDeleteOpkgPackageCacheDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDeleteOpkgPackageCacheDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteOpkgPackageCacheCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetNetworkInfoDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetNetworkInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetNetworkInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetNetworkInfoDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetNetworkInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSetNetworkInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetMiscellaneousSettingsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetMiscellaneousSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMiscellaneousSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetMiscellaneousSettingsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetMiscellaneousSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetMiscellaneousSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetRegistrationStatusDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetRegistrationStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegistrationStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetRegistrationSettingsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetRegistrationSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetRegistrationSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetInstrumentSettingsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetInstrumentSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetInstrumentSettingsDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetInstrumentSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstrumentSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetInstrumentStatusDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetInstrumentStatusDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetInstrumentEnvironmentVariableDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetInstrumentEnvironmentVariableDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentEnvironmentVariableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetInstrumentEnvironmentVariableDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetInstrumentEnvironmentVariableDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstrumentEnvironmentVariableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetUserAuthenticationDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetUserAuthenticationDelegate;
        
        private System.Threading.SendOrPostCallback onSetUserAuthenticationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetStandalonePasswordDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetStandalonePasswordDelegate;
        
        private System.Threading.SendOrPostCallback onSetStandalonePasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetSNMPServerDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetSNMPServerDelegate;
        
        private System.Threading.SendOrPostCallback onSetSNMPServerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetRadiusServerDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetRadiusServerDelegate;
        
        private System.Threading.SendOrPostCallback onSetRadiusServerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetInactivityPeriodDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetInactivityPeriodDelegate;
        
        private System.Threading.SendOrPostCallback onSetInactivityPeriodCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetInstrumentAuthenticationModelDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetInstrumentAuthenticationModelDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstrumentAuthenticationModelCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginGetInstrumentUsersDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndGetInstrumentUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstrumentUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDeleteInstrumentUsersDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDeleteInstrumentUsersDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteInstrumentUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginConnectWithDefaultFleetPasswordDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndConnectWithDefaultFleetPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onConnectWithDefaultFleetPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginUploadNewDNPClassListDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndUploadNewDNPClassListDelegate;
        
        private System.Threading.SendOrPostCallback onUploadNewDNPClassListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDeleteMeterDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDeleteMeterDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMeterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDeleteUnusedMetersDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDeleteUnusedMetersDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteUnusedMetersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDeleteMeterDbDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDeleteMeterDbDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMeterDbCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginEnableModemDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndEnableModemDelegate;
        
        private System.Threading.SendOrPostCallback onEnableModemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDisableModemDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDisableModemDelegate;
        
        private System.Threading.SendOrPostCallback onDisableModemCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginEnableWifiAccessPointDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndEnableWifiAccessPointDelegate;
        
        private System.Threading.SendOrPostCallback onEnableWifiAccessPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginEnableWifiInfrastructureDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndEnableWifiInfrastructureDelegate;
        
        private System.Threading.SendOrPostCallback onEnableWifiInfrastructureCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginDisableWifiDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndDisableWifiDelegate;
        
        private System.Threading.SendOrPostCallback onDisableWifiCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginSetBillingCalibrationModeDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndSetBillingCalibrationModeDelegate;
        
        private System.Threading.SendOrPostCallback onSetBillingCalibrationModeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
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
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an Ht" +
                            "tpCookieContainerBindingElement.");
                }
            }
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
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginGetMeters(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeters(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.Meter> MeterService.EndGetMeters(System.IAsyncResult result) {
            return base.Channel.EndGetMeters(result);
        }
        
        private System.IAsyncResult OnBeginGetMeters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MeterService)(this)).BeginGetMeters(callback, asyncState);
        }
        
        private object[] OnEndGetMeters(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.Meter> retVal = ((MeterService)(this)).EndGetMeters(result);
            return new object[] {
                    retVal};
        }
    }
}
