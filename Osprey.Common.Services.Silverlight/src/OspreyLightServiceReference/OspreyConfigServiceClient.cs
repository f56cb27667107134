namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OspreyConfigServiceClient : System.ServiceModel.ClientBase<OspreyConfigService>, OspreyConfigService {
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginListConfigDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndListConfigDelegate;

        private System.Threading.SendOrPostCallback onListConfigCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginUpdateConfigDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndUpdateConfigDelegate;

        private System.Threading.SendOrPostCallback onUpdateConfigCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginListCulturesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndListCulturesDelegate;

        private System.Threading.SendOrPostCallback onListCulturesCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetOspreyParameterTreeDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetOspreyParameterTreeDelegate;

        private System.Threading.SendOrPostCallback onGetOspreyParameterTreeCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetAutoRetrieveDataDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetAutoRetrieveDataDelegate;

        private System.Threading.SendOrPostCallback onGetAutoRetrieveDataCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetAutoRetrieveDataDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetAutoRetrieveDataDelegate;

        private System.Threading.SendOrPostCallback onSetAutoRetrieveDataCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetSyncLegacyInstrumentClockOnDownloadDelegate;

        private System.Threading.SendOrPostCallback onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetSyncLegacyInstrumentClockOnDownloadDelegate;

        private System.Threading.SendOrPostCallback onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetSaveDOCXReportGraphsAsImagesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetSaveDOCXReportGraphsAsImagesDelegate;

        private System.Threading.SendOrPostCallback onGetSaveDOCXReportGraphsAsImagesCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetSaveDOCXReportGraphsAsImagesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetSaveDOCXReportGraphsAsImagesDelegate;

        private System.Threading.SendOrPostCallback onSetSaveDOCXReportGraphsAsImagesCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportEnabledDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportEnabledDelegate;

        private System.Threading.SendOrPostCallback onGetElvolioExportEnabledCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportSecondaryDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportSecondaryDelegate;

        private System.Threading.SendOrPostCallback onGetElvolioExportSecondaryCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportSecondaryDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportSecondaryDelegate;

        private System.Threading.SendOrPostCallback onSetElvolioExportSecondaryCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportPathDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportPathDelegate;

        private System.Threading.SendOrPostCallback onGetElvolioExportPathCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportPathDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportPathDelegate;

        private System.Threading.SendOrPostCallback onSetElvolioExportPathCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportMinutesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportMinutesDelegate;

        private System.Threading.SendOrPostCallback onGetElvolioExportMinutesCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportMinutesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportMinutesDelegate;

        private System.Threading.SendOrPostCallback onSetElvolioExportMinutesCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportEventDelayMinutesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportEventDelayMinutesDelegate;

        private System.Threading.SendOrPostCallback onGetElvolioExportEventDelayMinutesCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportEventDelayMinutesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportEventDelayMinutesDelegate;

        private System.Threading.SendOrPostCallback onSetElvolioExportEventDelayMinutesCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetAppSettingsDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetAppSettingsDelegate;

        private System.Threading.SendOrPostCallback onGetAppSettingsCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetGraphDataWindowDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetGraphDataWindowDelegate;

        private System.Threading.SendOrPostCallback onGetGraphDataWindowCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetGraphDataWindowDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetGraphDataWindowDelegate;

        private System.Threading.SendOrPostCallback onSetGraphDataWindowCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetEnvironmentVariableDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetEnvironmentVariableDelegate;

        private System.Threading.SendOrPostCallback onSetEnvironmentVariableCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetEnvironmentVariableDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetEnvironmentVariableDelegate;

        private System.Threading.SendOrPostCallback onGetEnvironmentVariableCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginAuthenticateMeterUserDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndAuthenticateMeterUserDelegate;

        private System.Threading.SendOrPostCallback onAuthenticateMeterUserCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginAuthenticateOspreyUserDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndAuthenticateOspreyUserDelegate;

        private System.Threading.SendOrPostCallback onAuthenticateOspreyUserCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginLogoutOspreyAndMeterUsersDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndLogoutOspreyAndMeterUsersDelegate;

        private System.Threading.SendOrPostCallback onLogoutOspreyAndMeterUsersCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginIsOspreyUserAdministratorDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndIsOspreyUserAdministratorDelegate;

        private System.Threading.SendOrPostCallback onIsOspreyUserAdministratorCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetUserAuthenticationDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetUserAuthenticationDelegate;

        private System.Threading.SendOrPostCallback onGetUserAuthenticationCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetCurrentLogLevelDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetCurrentLogLevelDelegate;

        private System.Threading.SendOrPostCallback onGetCurrentLogLevelCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetCurrentLogLevelDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetCurrentLogLevelDelegate;

        private System.Threading.SendOrPostCallback onSetCurrentLogLevelCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public OspreyConfigServiceClient() {
        }
        
        public OspreyConfigServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OspreyConfigServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OspreyConfigServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OspreyConfigServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieCo" +
                            "ntainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<ListConfigCompletedEventArgs> ListConfigCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateConfigCompleted;
        
        public event System.EventHandler<ListCulturesCompletedEventArgs> ListCulturesCompleted;
        
        public event System.EventHandler<GetOspreyParameterTreeCompletedEventArgs> GetOspreyParameterTreeCompleted;
        
        public event System.EventHandler<GetAutoRetrieveDataCompletedEventArgs> GetAutoRetrieveDataCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAutoRetrieveDataCompleted;
        
        public event System.EventHandler<GetSyncLegacyInstrumentClockOnDownloadCompletedEventArgs> GetSyncLegacyInstrumentClockOnDownloadCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSyncLegacyInstrumentClockOnDownloadCompleted;
        
        public event System.EventHandler<GetSaveDOCXReportGraphsAsImagesCompletedEventArgs> GetSaveDOCXReportGraphsAsImagesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSaveDOCXReportGraphsAsImagesCompleted;
        
        public event System.EventHandler<GetElvolioExportEnabledCompletedEventArgs> GetElvolioExportEnabledCompleted;
        
        public event System.EventHandler<GetElvolioExportSecondaryCompletedEventArgs> GetElvolioExportSecondaryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportSecondaryCompleted;
        
        public event System.EventHandler<GetElvolioExportPathCompletedEventArgs> GetElvolioExportPathCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportPathCompleted;
        
        public event System.EventHandler<GetElvolioExportMinutesCompletedEventArgs> GetElvolioExportMinutesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportMinutesCompleted;
        
        public event System.EventHandler<GetElvolioExportEventDelayMinutesCompletedEventArgs> GetElvolioExportEventDelayMinutesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportEventDelayMinutesCompleted;
        
        public event System.EventHandler<GetAppSettingsCompletedEventArgs> GetAppSettingsCompleted;
        
        public event System.EventHandler<GetGraphDataWindowCompletedEventArgs> GetGraphDataWindowCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetGraphDataWindowCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEnvironmentVariableCompleted;
        
        public event System.EventHandler<GetEnvironmentVariableCompletedEventArgs> GetEnvironmentVariableCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AuthenticateMeterUserCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AuthenticateOspreyUserCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoutOspreyAndMeterUsersCompleted;
        
        public event System.EventHandler<IsOspreyUserAdministratorCompletedEventArgs> IsOspreyUserAdministratorCompleted;
        
        public event System.EventHandler<GetUserAuthenticationCompletedEventArgs> GetUserAuthenticationCompleted;
        
        public event System.EventHandler<GetCurrentLogLevelCompletedEventArgs> GetCurrentLogLevelCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetCurrentLogLevelCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginListConfig(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListConfig(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.OspreyConfig OspreyConfigService.EndListConfig(System.IAsyncResult result) {
            return base.Channel.EndListConfig(result);
        }
        
        private System.IAsyncResult OnBeginListConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginListConfig(callback, asyncState);
        }
        
        private object[] OnEndListConfig(System.IAsyncResult result) {
            Osprey.Common.DataContracts.OspreyConfig retVal = ((OspreyConfigService)(this)).EndListConfig(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListConfigCompleted(object state) {
            if ((this.ListConfigCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListConfigCompleted(this, new ListConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListConfigAsync() {
            this.ListConfigAsync(null);
        }
        
        public void ListConfigAsync(object userState) {
            if ((this.onBeginListConfigDelegate == null)) {
                this.onBeginListConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginListConfig);
            }
            if ((this.onEndListConfigDelegate == null)) {
                this.onEndListConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndListConfig);
            }
            if ((this.onListConfigCompletedDelegate == null)) {
                this.onListConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListConfigCompleted);
            }
            base.InvokeAsync(this.onBeginListConfigDelegate, null, this.onEndListConfigDelegate, this.onListConfigCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginUpdateConfig(Osprey.Common.DataContracts.OspreyConfig config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateConfig(config, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndUpdateConfig(System.IAsyncResult result) {
            base.Channel.EndUpdateConfig(result);
        }
        
        private System.IAsyncResult OnBeginUpdateConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.OspreyConfig config = ((Osprey.Common.DataContracts.OspreyConfig)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginUpdateConfig(config, callback, asyncState);
        }
        
        private object[] OnEndUpdateConfig(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndUpdateConfig(result);
            return null;
        }
        
        private void OnUpdateConfigCompleted(object state) {
            if ((this.UpdateConfigCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateConfigCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateConfigAsync(Osprey.Common.DataContracts.OspreyConfig config) {
            this.UpdateConfigAsync(config, null);
        }
        
        public void UpdateConfigAsync(Osprey.Common.DataContracts.OspreyConfig config, object userState) {
            if ((this.onBeginUpdateConfigDelegate == null)) {
                this.onBeginUpdateConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginUpdateConfig);
            }
            if ((this.onEndUpdateConfigDelegate == null)) {
                this.onEndUpdateConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndUpdateConfig);
            }
            if ((this.onUpdateConfigCompletedDelegate == null)) {
                this.onUpdateConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateConfigCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateConfigDelegate, new object[] {
                        config}, this.onEndUpdateConfigDelegate, this.onUpdateConfigCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginListCultures(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListCultures(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.OspreyCulture> OspreyConfigService.EndListCultures(System.IAsyncResult result) {
            return base.Channel.EndListCultures(result);
        }
        
        private System.IAsyncResult OnBeginListCultures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginListCultures(callback, asyncState);
        }
        
        private object[] OnEndListCultures(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.OspreyCulture> retVal = ((OspreyConfigService)(this)).EndListCultures(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListCulturesCompleted(object state) {
            if ((this.ListCulturesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListCulturesCompleted(this, new ListCulturesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListCulturesAsync() {
            this.ListCulturesAsync(null);
        }
        
        public void ListCulturesAsync(object userState) {
            if ((this.onBeginListCulturesDelegate == null)) {
                this.onBeginListCulturesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginListCultures);
            }
            if ((this.onEndListCulturesDelegate == null)) {
                this.onEndListCulturesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndListCultures);
            }
            if ((this.onListCulturesCompletedDelegate == null)) {
                this.onListCulturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListCulturesCompleted);
            }
            base.InvokeAsync(this.onBeginListCulturesDelegate, null, this.onEndListCulturesDelegate, this.onListCulturesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetOspreyParameterTree(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOspreyParameterTree(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.GraphNode OspreyConfigService.EndGetOspreyParameterTree(System.IAsyncResult result) {
            return base.Channel.EndGetOspreyParameterTree(result);
        }
        
        private System.IAsyncResult OnBeginGetOspreyParameterTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetOspreyParameterTree(callback, asyncState);
        }
        
        private object[] OnEndGetOspreyParameterTree(System.IAsyncResult result) {
            Osprey.Common.DataContracts.GraphNode retVal = ((OspreyConfigService)(this)).EndGetOspreyParameterTree(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOspreyParameterTreeCompleted(object state) {
            if ((this.GetOspreyParameterTreeCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOspreyParameterTreeCompleted(this, new GetOspreyParameterTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOspreyParameterTreeAsync() {
            this.GetOspreyParameterTreeAsync(null);
        }
        
        public void GetOspreyParameterTreeAsync(object userState) {
            if ((this.onBeginGetOspreyParameterTreeDelegate == null)) {
                this.onBeginGetOspreyParameterTreeDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetOspreyParameterTree);
            }
            if ((this.onEndGetOspreyParameterTreeDelegate == null)) {
                this.onEndGetOspreyParameterTreeDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetOspreyParameterTree);
            }
            if ((this.onGetOspreyParameterTreeCompletedDelegate == null)) {
                this.onGetOspreyParameterTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOspreyParameterTreeCompleted);
            }
            base.InvokeAsync(this.onBeginGetOspreyParameterTreeDelegate, null, this.onEndGetOspreyParameterTreeDelegate, this.onGetOspreyParameterTreeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetAutoRetrieveData(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAutoRetrieveData(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool OspreyConfigService.EndGetAutoRetrieveData(System.IAsyncResult result) {
            return base.Channel.EndGetAutoRetrieveData(result);
        }
        
        private System.IAsyncResult OnBeginGetAutoRetrieveData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetAutoRetrieveData(callback, asyncState);
        }
        
        private object[] OnEndGetAutoRetrieveData(System.IAsyncResult result) {
            bool retVal = ((OspreyConfigService)(this)).EndGetAutoRetrieveData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAutoRetrieveDataCompleted(object state) {
            if ((this.GetAutoRetrieveDataCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAutoRetrieveDataCompleted(this, new GetAutoRetrieveDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAutoRetrieveDataAsync() {
            this.GetAutoRetrieveDataAsync(null);
        }
        
        public void GetAutoRetrieveDataAsync(object userState) {
            if ((this.onBeginGetAutoRetrieveDataDelegate == null)) {
                this.onBeginGetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetAutoRetrieveData);
            }
            if ((this.onEndGetAutoRetrieveDataDelegate == null)) {
                this.onEndGetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetAutoRetrieveData);
            }
            if ((this.onGetAutoRetrieveDataCompletedDelegate == null)) {
                this.onGetAutoRetrieveDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAutoRetrieveDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetAutoRetrieveDataDelegate, null, this.onEndGetAutoRetrieveDataDelegate, this.onGetAutoRetrieveDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetAutoRetrieveData(bool autoRetrieveData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAutoRetrieveData(autoRetrieveData, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetAutoRetrieveData(System.IAsyncResult result) {
            base.Channel.EndSetAutoRetrieveData(result);
        }
        
        private System.IAsyncResult OnBeginSetAutoRetrieveData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool autoRetrieveData = ((bool)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetAutoRetrieveData(autoRetrieveData, callback, asyncState);
        }
        
        private object[] OnEndSetAutoRetrieveData(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetAutoRetrieveData(result);
            return null;
        }
        
        private void OnSetAutoRetrieveDataCompleted(object state) {
            if ((this.SetAutoRetrieveDataCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAutoRetrieveDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAutoRetrieveDataAsync(bool autoRetrieveData) {
            this.SetAutoRetrieveDataAsync(autoRetrieveData, null);
        }
        
        public void SetAutoRetrieveDataAsync(bool autoRetrieveData, object userState) {
            if ((this.onBeginSetAutoRetrieveDataDelegate == null)) {
                this.onBeginSetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetAutoRetrieveData);
            }
            if ((this.onEndSetAutoRetrieveDataDelegate == null)) {
                this.onEndSetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetAutoRetrieveData);
            }
            if ((this.onSetAutoRetrieveDataCompletedDelegate == null)) {
                this.onSetAutoRetrieveDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAutoRetrieveDataCompleted);
            }
            base.InvokeAsync(this.onBeginSetAutoRetrieveDataDelegate, new object[] {
                        autoRetrieveData}, this.onEndSetAutoRetrieveDataDelegate, this.onSetAutoRetrieveDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetSyncLegacyInstrumentClockOnDownload(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSyncLegacyInstrumentClockOnDownload(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool OspreyConfigService.EndGetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            return base.Channel.EndGetSyncLegacyInstrumentClockOnDownload(result);
        }
        
        private System.IAsyncResult OnBeginGetSyncLegacyInstrumentClockOnDownload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetSyncLegacyInstrumentClockOnDownload(callback, asyncState);
        }
        
        private object[] OnEndGetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            bool retVal = ((OspreyConfigService)(this)).EndGetSyncLegacyInstrumentClockOnDownload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSyncLegacyInstrumentClockOnDownloadCompleted(object state) {
            if ((this.GetSyncLegacyInstrumentClockOnDownloadCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSyncLegacyInstrumentClockOnDownloadCompleted(this, new GetSyncLegacyInstrumentClockOnDownloadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSyncLegacyInstrumentClockOnDownloadAsync() {
            this.GetSyncLegacyInstrumentClockOnDownloadAsync(null);
        }
        
        public void GetSyncLegacyInstrumentClockOnDownloadAsync(object userState) {
            if ((this.onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onEndGetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onEndGetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate == null)) {
                this.onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSyncLegacyInstrumentClockOnDownloadCompleted);
            }
            base.InvokeAsync(this.onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate, null, this.onEndGetSyncLegacyInstrumentClockOnDownloadDelegate, this.onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetSyncLegacyInstrumentClockOnDownload(bool sync, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSyncLegacyInstrumentClockOnDownload(sync, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            base.Channel.EndSetSyncLegacyInstrumentClockOnDownload(result);
        }
        
        private System.IAsyncResult OnBeginSetSyncLegacyInstrumentClockOnDownload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool sync = ((bool)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetSyncLegacyInstrumentClockOnDownload(sync, callback, asyncState);
        }
        
        private object[] OnEndSetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetSyncLegacyInstrumentClockOnDownload(result);
            return null;
        }
        
        private void OnSetSyncLegacyInstrumentClockOnDownloadCompleted(object state) {
            if ((this.SetSyncLegacyInstrumentClockOnDownloadCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSyncLegacyInstrumentClockOnDownloadCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSyncLegacyInstrumentClockOnDownloadAsync(bool sync) {
            this.SetSyncLegacyInstrumentClockOnDownloadAsync(sync, null);
        }
        
        public void SetSyncLegacyInstrumentClockOnDownloadAsync(bool sync, object userState) {
            if ((this.onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onEndSetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onEndSetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate == null)) {
                this.onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSyncLegacyInstrumentClockOnDownloadCompleted);
            }
            base.InvokeAsync(this.onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate, new object[] {
                        sync}, this.onEndSetSyncLegacyInstrumentClockOnDownloadDelegate, this.onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetSaveDOCXReportGraphsAsImages(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSaveDOCXReportGraphsAsImages(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool OspreyConfigService.EndGetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            return base.Channel.EndGetSaveDOCXReportGraphsAsImages(result);
        }
        
        private System.IAsyncResult OnBeginGetSaveDOCXReportGraphsAsImages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetSaveDOCXReportGraphsAsImages(callback, asyncState);
        }
        
        private object[] OnEndGetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            bool retVal = ((OspreyConfigService)(this)).EndGetSaveDOCXReportGraphsAsImages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSaveDOCXReportGraphsAsImagesCompleted(object state) {
            if ((this.GetSaveDOCXReportGraphsAsImagesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSaveDOCXReportGraphsAsImagesCompleted(this, new GetSaveDOCXReportGraphsAsImagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSaveDOCXReportGraphsAsImagesAsync() {
            this.GetSaveDOCXReportGraphsAsImagesAsync(null);
        }
        
        public void GetSaveDOCXReportGraphsAsImagesAsync(object userState) {
            if ((this.onBeginGetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onBeginGetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onEndGetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onEndGetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onGetSaveDOCXReportGraphsAsImagesCompletedDelegate == null)) {
                this.onGetSaveDOCXReportGraphsAsImagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSaveDOCXReportGraphsAsImagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetSaveDOCXReportGraphsAsImagesDelegate, null, this.onEndGetSaveDOCXReportGraphsAsImagesDelegate, this.onGetSaveDOCXReportGraphsAsImagesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetSaveDOCXReportGraphsAsImages(bool disableEMF, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSaveDOCXReportGraphsAsImages(disableEMF, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            base.Channel.EndSetSaveDOCXReportGraphsAsImages(result);
        }
        
        private System.IAsyncResult OnBeginSetSaveDOCXReportGraphsAsImages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool disableEMF = ((bool)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetSaveDOCXReportGraphsAsImages(disableEMF, callback, asyncState);
        }
        
        private object[] OnEndSetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetSaveDOCXReportGraphsAsImages(result);
            return null;
        }
        
        private void OnSetSaveDOCXReportGraphsAsImagesCompleted(object state) {
            if ((this.SetSaveDOCXReportGraphsAsImagesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSaveDOCXReportGraphsAsImagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSaveDOCXReportGraphsAsImagesAsync(bool disableEMF) {
            this.SetSaveDOCXReportGraphsAsImagesAsync(disableEMF, null);
        }
        
        public void SetSaveDOCXReportGraphsAsImagesAsync(bool disableEMF, object userState) {
            if ((this.onBeginSetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onBeginSetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onEndSetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onEndSetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onSetSaveDOCXReportGraphsAsImagesCompletedDelegate == null)) {
                this.onSetSaveDOCXReportGraphsAsImagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSaveDOCXReportGraphsAsImagesCompleted);
            }
            base.InvokeAsync(this.onBeginSetSaveDOCXReportGraphsAsImagesDelegate, new object[] {
                        disableEMF}, this.onEndSetSaveDOCXReportGraphsAsImagesDelegate, this.onSetSaveDOCXReportGraphsAsImagesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetElvolioExportEnabled(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportEnabled(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool OspreyConfigService.EndGetElvolioExportEnabled(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportEnabled(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportEnabled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetElvolioExportEnabled(callback, asyncState);
        }
        
        private object[] OnEndGetElvolioExportEnabled(System.IAsyncResult result) {
            bool retVal = ((OspreyConfigService)(this)).EndGetElvolioExportEnabled(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportEnabledCompleted(object state) {
            if ((this.GetElvolioExportEnabledCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportEnabledCompleted(this, new GetElvolioExportEnabledCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportEnabledAsync() {
            this.GetElvolioExportEnabledAsync(null);
        }
        
        public void GetElvolioExportEnabledAsync(object userState) {
            if ((this.onBeginGetElvolioExportEnabledDelegate == null)) {
                this.onBeginGetElvolioExportEnabledDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportEnabled);
            }
            if ((this.onEndGetElvolioExportEnabledDelegate == null)) {
                this.onEndGetElvolioExportEnabledDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportEnabled);
            }
            if ((this.onGetElvolioExportEnabledCompletedDelegate == null)) {
                this.onGetElvolioExportEnabledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportEnabledCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportEnabledDelegate, null, this.onEndGetElvolioExportEnabledDelegate, this.onGetElvolioExportEnabledCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetElvolioExportSecondary(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportSecondary(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool OspreyConfigService.EndGetElvolioExportSecondary(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportSecondary(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportSecondary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetElvolioExportSecondary(callback, asyncState);
        }
        
        private object[] OnEndGetElvolioExportSecondary(System.IAsyncResult result) {
            bool retVal = ((OspreyConfigService)(this)).EndGetElvolioExportSecondary(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportSecondaryCompleted(object state) {
            if ((this.GetElvolioExportSecondaryCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportSecondaryCompleted(this, new GetElvolioExportSecondaryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportSecondaryAsync() {
            this.GetElvolioExportSecondaryAsync(null);
        }
        
        public void GetElvolioExportSecondaryAsync(object userState) {
            if ((this.onBeginGetElvolioExportSecondaryDelegate == null)) {
                this.onBeginGetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportSecondary);
            }
            if ((this.onEndGetElvolioExportSecondaryDelegate == null)) {
                this.onEndGetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportSecondary);
            }
            if ((this.onGetElvolioExportSecondaryCompletedDelegate == null)) {
                this.onGetElvolioExportSecondaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportSecondaryCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportSecondaryDelegate, null, this.onEndGetElvolioExportSecondaryDelegate, this.onGetElvolioExportSecondaryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetElvolioExportSecondary(bool exportSecondary, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportSecondary(exportSecondary, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetElvolioExportSecondary(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportSecondary(result);
        }
        
        private System.IAsyncResult OnBeginSetElvolioExportSecondary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool exportSecondary = ((bool)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetElvolioExportSecondary(exportSecondary, callback, asyncState);
        }
        
        private object[] OnEndSetElvolioExportSecondary(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetElvolioExportSecondary(result);
            return null;
        }
        
        private void OnSetElvolioExportSecondaryCompleted(object state) {
            if ((this.SetElvolioExportSecondaryCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportSecondaryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportSecondaryAsync(bool exportSecondary) {
            this.SetElvolioExportSecondaryAsync(exportSecondary, null);
        }
        
        public void SetElvolioExportSecondaryAsync(bool exportSecondary, object userState) {
            if ((this.onBeginSetElvolioExportSecondaryDelegate == null)) {
                this.onBeginSetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportSecondary);
            }
            if ((this.onEndSetElvolioExportSecondaryDelegate == null)) {
                this.onEndSetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportSecondary);
            }
            if ((this.onSetElvolioExportSecondaryCompletedDelegate == null)) {
                this.onSetElvolioExportSecondaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportSecondaryCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportSecondaryDelegate, new object[] {
                        exportSecondary}, this.onEndSetElvolioExportSecondaryDelegate, this.onSetElvolioExportSecondaryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetElvolioExportPath(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportPath(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string OspreyConfigService.EndGetElvolioExportPath(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportPath(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportPath(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetElvolioExportPath(callback, asyncState);
        }
        
        private object[] OnEndGetElvolioExportPath(System.IAsyncResult result) {
            string retVal = ((OspreyConfigService)(this)).EndGetElvolioExportPath(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportPathCompleted(object state) {
            if ((this.GetElvolioExportPathCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportPathCompleted(this, new GetElvolioExportPathCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportPathAsync() {
            this.GetElvolioExportPathAsync(null);
        }
        
        public void GetElvolioExportPathAsync(object userState) {
            if ((this.onBeginGetElvolioExportPathDelegate == null)) {
                this.onBeginGetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportPath);
            }
            if ((this.onEndGetElvolioExportPathDelegate == null)) {
                this.onEndGetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportPath);
            }
            if ((this.onGetElvolioExportPathCompletedDelegate == null)) {
                this.onGetElvolioExportPathCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportPathCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportPathDelegate, null, this.onEndGetElvolioExportPathDelegate, this.onGetElvolioExportPathCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetElvolioExportPath(string path, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportPath(path, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetElvolioExportPath(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportPath(result);
        }
        
        private System.IAsyncResult OnBeginSetElvolioExportPath(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string path = ((string)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetElvolioExportPath(path, callback, asyncState);
        }
        
        private object[] OnEndSetElvolioExportPath(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetElvolioExportPath(result);
            return null;
        }
        
        private void OnSetElvolioExportPathCompleted(object state) {
            if ((this.SetElvolioExportPathCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportPathCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportPathAsync(string path) {
            this.SetElvolioExportPathAsync(path, null);
        }
        
        public void SetElvolioExportPathAsync(string path, object userState) {
            if ((this.onBeginSetElvolioExportPathDelegate == null)) {
                this.onBeginSetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportPath);
            }
            if ((this.onEndSetElvolioExportPathDelegate == null)) {
                this.onEndSetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportPath);
            }
            if ((this.onSetElvolioExportPathCompletedDelegate == null)) {
                this.onSetElvolioExportPathCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportPathCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportPathDelegate, new object[] {
                        path}, this.onEndSetElvolioExportPathDelegate, this.onSetElvolioExportPathCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetElvolioExportMinutes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportMinutes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int OspreyConfigService.EndGetElvolioExportMinutes(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportMinutes(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetElvolioExportMinutes(callback, asyncState);
        }
        
        private object[] OnEndGetElvolioExportMinutes(System.IAsyncResult result) {
            int retVal = ((OspreyConfigService)(this)).EndGetElvolioExportMinutes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportMinutesCompleted(object state) {
            if ((this.GetElvolioExportMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportMinutesCompleted(this, new GetElvolioExportMinutesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportMinutesAsync() {
            this.GetElvolioExportMinutesAsync(null);
        }
        
        public void GetElvolioExportMinutesAsync(object userState) {
            if ((this.onBeginGetElvolioExportMinutesDelegate == null)) {
                this.onBeginGetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportMinutes);
            }
            if ((this.onEndGetElvolioExportMinutesDelegate == null)) {
                this.onEndGetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportMinutes);
            }
            if ((this.onGetElvolioExportMinutesCompletedDelegate == null)) {
                this.onGetElvolioExportMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportMinutesDelegate, null, this.onEndGetElvolioExportMinutesDelegate, this.onGetElvolioExportMinutesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetElvolioExportMinutes(int minutes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportMinutes(minutes, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetElvolioExportMinutes(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportMinutes(result);
        }
        
        private System.IAsyncResult OnBeginSetElvolioExportMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int minutes = ((int)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetElvolioExportMinutes(minutes, callback, asyncState);
        }
        
        private object[] OnEndSetElvolioExportMinutes(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetElvolioExportMinutes(result);
            return null;
        }
        
        private void OnSetElvolioExportMinutesCompleted(object state) {
            if ((this.SetElvolioExportMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportMinutesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportMinutesAsync(int minutes) {
            this.SetElvolioExportMinutesAsync(minutes, null);
        }
        
        public void SetElvolioExportMinutesAsync(int minutes, object userState) {
            if ((this.onBeginSetElvolioExportMinutesDelegate == null)) {
                this.onBeginSetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportMinutes);
            }
            if ((this.onEndSetElvolioExportMinutesDelegate == null)) {
                this.onEndSetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportMinutes);
            }
            if ((this.onSetElvolioExportMinutesCompletedDelegate == null)) {
                this.onSetElvolioExportMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportMinutesDelegate, new object[] {
                        minutes}, this.onEndSetElvolioExportMinutesDelegate, this.onSetElvolioExportMinutesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetElvolioExportEventDelayMinutes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportEventDelayMinutes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int OspreyConfigService.EndGetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportEventDelayMinutes(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportEventDelayMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetElvolioExportEventDelayMinutes(callback, asyncState);
        }
        
        private object[] OnEndGetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            int retVal = ((OspreyConfigService)(this)).EndGetElvolioExportEventDelayMinutes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportEventDelayMinutesCompleted(object state) {
            if ((this.GetElvolioExportEventDelayMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportEventDelayMinutesCompleted(this, new GetElvolioExportEventDelayMinutesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportEventDelayMinutesAsync() {
            this.GetElvolioExportEventDelayMinutesAsync(null);
        }
        
        public void GetElvolioExportEventDelayMinutesAsync(object userState) {
            if ((this.onBeginGetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onBeginGetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportEventDelayMinutes);
            }
            if ((this.onEndGetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onEndGetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportEventDelayMinutes);
            }
            if ((this.onGetElvolioExportEventDelayMinutesCompletedDelegate == null)) {
                this.onGetElvolioExportEventDelayMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportEventDelayMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportEventDelayMinutesDelegate, null, this.onEndGetElvolioExportEventDelayMinutesDelegate, this.onGetElvolioExportEventDelayMinutesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetElvolioExportEventDelayMinutes(int minutes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportEventDelayMinutes(minutes, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportEventDelayMinutes(result);
        }
        
        private System.IAsyncResult OnBeginSetElvolioExportEventDelayMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int minutes = ((int)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetElvolioExportEventDelayMinutes(minutes, callback, asyncState);
        }
        
        private object[] OnEndSetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetElvolioExportEventDelayMinutes(result);
            return null;
        }
        
        private void OnSetElvolioExportEventDelayMinutesCompleted(object state) {
            if ((this.SetElvolioExportEventDelayMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportEventDelayMinutesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportEventDelayMinutesAsync(int minutes) {
            this.SetElvolioExportEventDelayMinutesAsync(minutes, null);
        }
        
        public void SetElvolioExportEventDelayMinutesAsync(int minutes, object userState) {
            if ((this.onBeginSetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onBeginSetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportEventDelayMinutes);
            }
            if ((this.onEndSetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onEndSetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportEventDelayMinutes);
            }
            if ((this.onSetElvolioExportEventDelayMinutesCompletedDelegate == null)) {
                this.onSetElvolioExportEventDelayMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportEventDelayMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportEventDelayMinutesDelegate, new object[] {
                        minutes}, this.onEndSetElvolioExportEventDelayMinutesDelegate, this.onSetElvolioExportEventDelayMinutesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetAppSettings(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAppSettings(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> OspreyConfigService.EndGetAppSettings(System.IAsyncResult result) {
            return base.Channel.EndGetAppSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetAppSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetAppSettings(callback, asyncState);
        }
        
        private object[] OnEndGetAppSettings(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, string> retVal = ((OspreyConfigService)(this)).EndGetAppSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAppSettingsCompleted(object state) {
            if ((this.GetAppSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAppSettingsCompleted(this, new GetAppSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAppSettingsAsync() {
            this.GetAppSettingsAsync(null);
        }
        
        public void GetAppSettingsAsync(object userState) {
            if ((this.onBeginGetAppSettingsDelegate == null)) {
                this.onBeginGetAppSettingsDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetAppSettings);
            }
            if ((this.onEndGetAppSettingsDelegate == null)) {
                this.onEndGetAppSettingsDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetAppSettings);
            }
            if ((this.onGetAppSettingsCompletedDelegate == null)) {
                this.onGetAppSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAppSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAppSettingsDelegate, null, this.onEndGetAppSettingsDelegate, this.onGetAppSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetGraphDataWindow(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGraphDataWindow(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int OspreyConfigService.EndGetGraphDataWindow(System.IAsyncResult result) {
            return base.Channel.EndGetGraphDataWindow(result);
        }
        
        private System.IAsyncResult OnBeginGetGraphDataWindow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetGraphDataWindow(callback, asyncState);
        }
        
        private object[] OnEndGetGraphDataWindow(System.IAsyncResult result) {
            int retVal = ((OspreyConfigService)(this)).EndGetGraphDataWindow(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGraphDataWindowCompleted(object state) {
            if ((this.GetGraphDataWindowCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGraphDataWindowCompleted(this, new GetGraphDataWindowCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGraphDataWindowAsync() {
            this.GetGraphDataWindowAsync(null);
        }
        
        public void GetGraphDataWindowAsync(object userState) {
            if ((this.onBeginGetGraphDataWindowDelegate == null)) {
                this.onBeginGetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetGraphDataWindow);
            }
            if ((this.onEndGetGraphDataWindowDelegate == null)) {
                this.onEndGetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetGraphDataWindow);
            }
            if ((this.onGetGraphDataWindowCompletedDelegate == null)) {
                this.onGetGraphDataWindowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGraphDataWindowCompleted);
            }
            base.InvokeAsync(this.onBeginGetGraphDataWindowDelegate, null, this.onEndGetGraphDataWindowDelegate, this.onGetGraphDataWindowCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetGraphDataWindow(int graphDataWindow, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetGraphDataWindow(graphDataWindow, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetGraphDataWindow(System.IAsyncResult result) {
            base.Channel.EndSetGraphDataWindow(result);
        }
        
        private System.IAsyncResult OnBeginSetGraphDataWindow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int graphDataWindow = ((int)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetGraphDataWindow(graphDataWindow, callback, asyncState);
        }
        
        private object[] OnEndSetGraphDataWindow(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetGraphDataWindow(result);
            return null;
        }
        
        private void OnSetGraphDataWindowCompleted(object state) {
            if ((this.SetGraphDataWindowCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetGraphDataWindowCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetGraphDataWindowAsync(int graphDataWindow) {
            this.SetGraphDataWindowAsync(graphDataWindow, null);
        }
        
        public void SetGraphDataWindowAsync(int graphDataWindow, object userState) {
            if ((this.onBeginSetGraphDataWindowDelegate == null)) {
                this.onBeginSetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetGraphDataWindow);
            }
            if ((this.onEndSetGraphDataWindowDelegate == null)) {
                this.onEndSetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetGraphDataWindow);
            }
            if ((this.onSetGraphDataWindowCompletedDelegate == null)) {
                this.onSetGraphDataWindowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetGraphDataWindowCompleted);
            }
            base.InvokeAsync(this.onBeginSetGraphDataWindowDelegate, new object[] {
                        graphDataWindow}, this.onEndSetGraphDataWindowDelegate, this.onSetGraphDataWindowCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetEnvironmentVariable(string name, object value, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEnvironmentVariable(name, value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetEnvironmentVariable(System.IAsyncResult result) {
            base.Channel.EndSetEnvironmentVariable(result);
        }
        
        private System.IAsyncResult OnBeginSetEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            object value = ((object)(inValues[1]));
            return ((OspreyConfigService)(this)).BeginSetEnvironmentVariable(name, value, callback, asyncState);
        }
        
        private object[] OnEndSetEnvironmentVariable(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetEnvironmentVariable(result);
            return null;
        }
        
        private void OnSetEnvironmentVariableCompleted(object state) {
            if ((this.SetEnvironmentVariableCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetEnvironmentVariableCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetEnvironmentVariableAsync(string name, object value) {
            this.SetEnvironmentVariableAsync(name, value, null);
        }
        
        public void SetEnvironmentVariableAsync(string name, object value, object userState) {
            if ((this.onBeginSetEnvironmentVariableDelegate == null)) {
                this.onBeginSetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetEnvironmentVariable);
            }
            if ((this.onEndSetEnvironmentVariableDelegate == null)) {
                this.onEndSetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetEnvironmentVariable);
            }
            if ((this.onSetEnvironmentVariableCompletedDelegate == null)) {
                this.onSetEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEnvironmentVariableCompleted);
            }
            base.InvokeAsync(this.onBeginSetEnvironmentVariableDelegate, new object[] {
                        name,
                        value}, this.onEndSetEnvironmentVariableDelegate, this.onSetEnvironmentVariableCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetEnvironmentVariable(string name, object defaultValue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEnvironmentVariable(name, defaultValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        object OspreyConfigService.EndGetEnvironmentVariable(System.IAsyncResult result) {
            return base.Channel.EndGetEnvironmentVariable(result);
        }
        
        private System.IAsyncResult OnBeginGetEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            object defaultValue = ((object)(inValues[1]));
            return ((OspreyConfigService)(this)).BeginGetEnvironmentVariable(name, defaultValue, callback, asyncState);
        }
        
        private object[] OnEndGetEnvironmentVariable(System.IAsyncResult result) {
            object retVal = ((OspreyConfigService)(this)).EndGetEnvironmentVariable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEnvironmentVariableCompleted(object state) {
            if ((this.GetEnvironmentVariableCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEnvironmentVariableCompleted(this, new GetEnvironmentVariableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEnvironmentVariableAsync(string name, object defaultValue) {
            this.GetEnvironmentVariableAsync(name, defaultValue, null);
        }
        
        public void GetEnvironmentVariableAsync(string name, object defaultValue, object userState) {
            if ((this.onBeginGetEnvironmentVariableDelegate == null)) {
                this.onBeginGetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetEnvironmentVariable);
            }
            if ((this.onEndGetEnvironmentVariableDelegate == null)) {
                this.onEndGetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetEnvironmentVariable);
            }
            if ((this.onGetEnvironmentVariableCompletedDelegate == null)) {
                this.onGetEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEnvironmentVariableCompleted);
            }
            base.InvokeAsync(this.onBeginGetEnvironmentVariableDelegate, new object[] {
                        name,
                        defaultValue}, this.onEndGetEnvironmentVariableDelegate, this.onGetEnvironmentVariableCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginAuthenticateMeterUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticateMeterUser(user, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndAuthenticateMeterUser(System.IAsyncResult result) {
            base.Channel.EndAuthenticateMeterUser(result);
        }
        
        private System.IAsyncResult OnBeginAuthenticateMeterUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.UserAuthentication user = ((Osprey.Common.DataContracts.UserAuthentication)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginAuthenticateMeterUser(user, callback, asyncState);
        }
        
        private object[] OnEndAuthenticateMeterUser(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndAuthenticateMeterUser(result);
            return null;
        }
        
        private void OnAuthenticateMeterUserCompleted(object state) {
            if ((this.AuthenticateMeterUserCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.AuthenticateMeterUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AuthenticateMeterUserAsync(Osprey.Common.DataContracts.UserAuthentication user) {
            this.AuthenticateMeterUserAsync(user, null);
        }
        
        public void AuthenticateMeterUserAsync(Osprey.Common.DataContracts.UserAuthentication user, object userState) {
            if ((this.onBeginAuthenticateMeterUserDelegate == null)) {
                this.onBeginAuthenticateMeterUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginAuthenticateMeterUser);
            }
            if ((this.onEndAuthenticateMeterUserDelegate == null)) {
                this.onEndAuthenticateMeterUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndAuthenticateMeterUser);
            }
            if ((this.onAuthenticateMeterUserCompletedDelegate == null)) {
                this.onAuthenticateMeterUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAuthenticateMeterUserCompleted);
            }
            base.InvokeAsync(this.onBeginAuthenticateMeterUserDelegate, new object[] {
                        user}, this.onEndAuthenticateMeterUserDelegate, this.onAuthenticateMeterUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginAuthenticateOspreyUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticateOspreyUser(user, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndAuthenticateOspreyUser(System.IAsyncResult result) {
            base.Channel.EndAuthenticateOspreyUser(result);
        }
        
        private System.IAsyncResult OnBeginAuthenticateOspreyUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.UserAuthentication user = ((Osprey.Common.DataContracts.UserAuthentication)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginAuthenticateOspreyUser(user, callback, asyncState);
        }
        
        private object[] OnEndAuthenticateOspreyUser(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndAuthenticateOspreyUser(result);
            return null;
        }
        
        private void OnAuthenticateOspreyUserCompleted(object state) {
            if ((this.AuthenticateOspreyUserCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.AuthenticateOspreyUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AuthenticateOspreyUserAsync(Osprey.Common.DataContracts.UserAuthentication user) {
            this.AuthenticateOspreyUserAsync(user, null);
        }
        
        public void AuthenticateOspreyUserAsync(Osprey.Common.DataContracts.UserAuthentication user, object userState) {
            if ((this.onBeginAuthenticateOspreyUserDelegate == null)) {
                this.onBeginAuthenticateOspreyUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginAuthenticateOspreyUser);
            }
            if ((this.onEndAuthenticateOspreyUserDelegate == null)) {
                this.onEndAuthenticateOspreyUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndAuthenticateOspreyUser);
            }
            if ((this.onAuthenticateOspreyUserCompletedDelegate == null)) {
                this.onAuthenticateOspreyUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAuthenticateOspreyUserCompleted);
            }
            base.InvokeAsync(this.onBeginAuthenticateOspreyUserDelegate, new object[] {
                        user}, this.onEndAuthenticateOspreyUserDelegate, this.onAuthenticateOspreyUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginLogoutOspreyAndMeterUsers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogoutOspreyAndMeterUsers(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndLogoutOspreyAndMeterUsers(System.IAsyncResult result) {
            base.Channel.EndLogoutOspreyAndMeterUsers(result);
        }
        
        private System.IAsyncResult OnBeginLogoutOspreyAndMeterUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginLogoutOspreyAndMeterUsers(callback, asyncState);
        }
        
        private object[] OnEndLogoutOspreyAndMeterUsers(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndLogoutOspreyAndMeterUsers(result);
            return null;
        }
        
        private void OnLogoutOspreyAndMeterUsersCompleted(object state) {
            if ((this.LogoutOspreyAndMeterUsersCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.LogoutOspreyAndMeterUsersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogoutOspreyAndMeterUsersAsync() {
            this.LogoutOspreyAndMeterUsersAsync(null);
        }
        
        public void LogoutOspreyAndMeterUsersAsync(object userState) {
            if ((this.onBeginLogoutOspreyAndMeterUsersDelegate == null)) {
                this.onBeginLogoutOspreyAndMeterUsersDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginLogoutOspreyAndMeterUsers);
            }
            if ((this.onEndLogoutOspreyAndMeterUsersDelegate == null)) {
                this.onEndLogoutOspreyAndMeterUsersDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndLogoutOspreyAndMeterUsers);
            }
            if ((this.onLogoutOspreyAndMeterUsersCompletedDelegate == null)) {
                this.onLogoutOspreyAndMeterUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoutOspreyAndMeterUsersCompleted);
            }
            base.InvokeAsync(this.onBeginLogoutOspreyAndMeterUsersDelegate, null, this.onEndLogoutOspreyAndMeterUsersDelegate, this.onLogoutOspreyAndMeterUsersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginIsOspreyUserAdministrator(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsOspreyUserAdministrator(user, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool OspreyConfigService.EndIsOspreyUserAdministrator(System.IAsyncResult result) {
            return base.Channel.EndIsOspreyUserAdministrator(result);
        }
        
        private System.IAsyncResult OnBeginIsOspreyUserAdministrator(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.UserAuthentication user = ((Osprey.Common.DataContracts.UserAuthentication)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginIsOspreyUserAdministrator(user, callback, asyncState);
        }
        
        private object[] OnEndIsOspreyUserAdministrator(System.IAsyncResult result) {
            bool retVal = ((OspreyConfigService)(this)).EndIsOspreyUserAdministrator(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsOspreyUserAdministratorCompleted(object state) {
            if ((this.IsOspreyUserAdministratorCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsOspreyUserAdministratorCompleted(this, new IsOspreyUserAdministratorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsOspreyUserAdministratorAsync(Osprey.Common.DataContracts.UserAuthentication user) {
            this.IsOspreyUserAdministratorAsync(user, null);
        }
        
        public void IsOspreyUserAdministratorAsync(Osprey.Common.DataContracts.UserAuthentication user, object userState) {
            if ((this.onBeginIsOspreyUserAdministratorDelegate == null)) {
                this.onBeginIsOspreyUserAdministratorDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginIsOspreyUserAdministrator);
            }
            if ((this.onEndIsOspreyUserAdministratorDelegate == null)) {
                this.onEndIsOspreyUserAdministratorDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndIsOspreyUserAdministrator);
            }
            if ((this.onIsOspreyUserAdministratorCompletedDelegate == null)) {
                this.onIsOspreyUserAdministratorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsOspreyUserAdministratorCompleted);
            }
            base.InvokeAsync(this.onBeginIsOspreyUserAdministratorDelegate, new object[] {
                        user}, this.onEndIsOspreyUserAdministratorDelegate, this.onIsOspreyUserAdministratorCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetUserAuthentication(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserAuthentication(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.UserAuthentication OspreyConfigService.EndGetUserAuthentication(System.IAsyncResult result) {
            return base.Channel.EndGetUserAuthentication(result);
        }
        
        private System.IAsyncResult OnBeginGetUserAuthentication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetUserAuthentication(callback, asyncState);
        }
        
        private object[] OnEndGetUserAuthentication(System.IAsyncResult result) {
            Osprey.Common.DataContracts.UserAuthentication retVal = ((OspreyConfigService)(this)).EndGetUserAuthentication(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserAuthenticationCompleted(object state) {
            if ((this.GetUserAuthenticationCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserAuthenticationCompleted(this, new GetUserAuthenticationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserAuthenticationAsync() {
            this.GetUserAuthenticationAsync(null);
        }
        
        public void GetUserAuthenticationAsync(object userState) {
            if ((this.onBeginGetUserAuthenticationDelegate == null)) {
                this.onBeginGetUserAuthenticationDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetUserAuthentication);
            }
            if ((this.onEndGetUserAuthenticationDelegate == null)) {
                this.onEndGetUserAuthenticationDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetUserAuthentication);
            }
            if ((this.onGetUserAuthenticationCompletedDelegate == null)) {
                this.onGetUserAuthenticationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserAuthenticationCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserAuthenticationDelegate, null, this.onEndGetUserAuthenticationDelegate, this.onGetUserAuthenticationCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginGetCurrentLogLevel(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentLogLevel(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.Framework.LogLevelEnum OspreyConfigService.EndGetCurrentLogLevel(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentLogLevel(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentLogLevel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((OspreyConfigService)(this)).BeginGetCurrentLogLevel(callback, asyncState);
        }
        
        private object[] OnEndGetCurrentLogLevel(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Framework.LogLevelEnum retVal = ((OspreyConfigService)(this)).EndGetCurrentLogLevel(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCurrentLogLevelCompleted(object state) {
            if ((this.GetCurrentLogLevelCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentLogLevelCompleted(this, new GetCurrentLogLevelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentLogLevelAsync() {
            this.GetCurrentLogLevelAsync(null);
        }
        
        public void GetCurrentLogLevelAsync(object userState) {
            if ((this.onBeginGetCurrentLogLevelDelegate == null)) {
                this.onBeginGetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetCurrentLogLevel);
            }
            if ((this.onEndGetCurrentLogLevelDelegate == null)) {
                this.onEndGetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetCurrentLogLevel);
            }
            if ((this.onGetCurrentLogLevelCompletedDelegate == null)) {
                this.onGetCurrentLogLevelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentLogLevelCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentLogLevelDelegate, null, this.onEndGetCurrentLogLevelDelegate, this.onGetCurrentLogLevelCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyConfigService.BeginSetCurrentLogLevel(Osprey.Common.DataContracts.Framework.LogLevelEnum level, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCurrentLogLevel(level, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyConfigService.EndSetCurrentLogLevel(System.IAsyncResult result) {
            base.Channel.EndSetCurrentLogLevel(result);
        }
        
        private System.IAsyncResult OnBeginSetCurrentLogLevel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Framework.LogLevelEnum level = ((Osprey.Common.DataContracts.Framework.LogLevelEnum)(inValues[0]));
            return ((OspreyConfigService)(this)).BeginSetCurrentLogLevel(level, callback, asyncState);
        }
        
        private object[] OnEndSetCurrentLogLevel(System.IAsyncResult result) {
            ((OspreyConfigService)(this)).EndSetCurrentLogLevel(result);
            return null;
        }
        
        private void OnSetCurrentLogLevelCompleted(object state) {
            if ((this.SetCurrentLogLevelCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetCurrentLogLevelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetCurrentLogLevelAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level) {
            this.SetCurrentLogLevelAsync(level, null);
        }
        
        public void SetCurrentLogLevelAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level, object userState) {
            if ((this.onBeginSetCurrentLogLevelDelegate == null)) {
                this.onBeginSetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetCurrentLogLevel);
            }
            if ((this.onEndSetCurrentLogLevelDelegate == null)) {
                this.onEndSetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetCurrentLogLevel);
            }
            if ((this.onSetCurrentLogLevelCompletedDelegate == null)) {
                this.onSetCurrentLogLevelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetCurrentLogLevelCompleted);
            }
            base.InvokeAsync(this.onBeginSetCurrentLogLevelDelegate, new object[] {
                        level}, this.onEndSetCurrentLogLevelDelegate, this.onSetCurrentLogLevelCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }

        protected override OspreyConfigService CreateChannel() {
            return new OspreyConfigServiceClientChannel(this);
        }
        
        private class OspreyConfigServiceClientChannel : System.ServiceModel.ClientBase<OspreyConfigService>.ChannelBase<OspreyConfigService>, OspreyConfigService {
            
            public OspreyConfigServiceClientChannel(System.ServiceModel.ClientBase<OspreyConfigService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginListConfig(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ListConfig", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.OspreyConfig EndListConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.OspreyConfig _result = ((Osprey.Common.DataContracts.OspreyConfig)(base.EndInvoke("ListConfig", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateConfig(Osprey.Common.DataContracts.OspreyConfig config, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = config;
                System.IAsyncResult _result = base.BeginInvoke("UpdateConfig", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateConfig", _args, result);
            }
            
            public System.IAsyncResult BeginListCultures(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ListCultures", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.OspreyCulture> EndListCultures(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.OspreyCulture> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.OspreyCulture>)(base.EndInvoke("ListCultures", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetOspreyParameterTree(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetOspreyParameterTree", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.GraphNode EndGetOspreyParameterTree(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.GraphNode _result = ((Osprey.Common.DataContracts.GraphNode)(base.EndInvoke("GetOspreyParameterTree", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAutoRetrieveData(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAutoRetrieveData", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndGetAutoRetrieveData(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("GetAutoRetrieveData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetAutoRetrieveData(bool autoRetrieveData, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = autoRetrieveData;
                System.IAsyncResult _result = base.BeginInvoke("SetAutoRetrieveData", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetAutoRetrieveData(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetAutoRetrieveData", _args, result);
            }
            
            public System.IAsyncResult BeginGetSyncLegacyInstrumentClockOnDownload(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSyncLegacyInstrumentClockOnDownload", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndGetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("GetSyncLegacyInstrumentClockOnDownload", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetSyncLegacyInstrumentClockOnDownload(bool sync, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = sync;
                System.IAsyncResult _result = base.BeginInvoke("SetSyncLegacyInstrumentClockOnDownload", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetSyncLegacyInstrumentClockOnDownload", _args, result);
            }
            
            public System.IAsyncResult BeginGetSaveDOCXReportGraphsAsImages(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSaveDOCXReportGraphsAsImages", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndGetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("GetSaveDOCXReportGraphsAsImages", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetSaveDOCXReportGraphsAsImages(bool disableEMF, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = disableEMF;
                System.IAsyncResult _result = base.BeginInvoke("SetSaveDOCXReportGraphsAsImages", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetSaveDOCXReportGraphsAsImages", _args, result);
            }
            
            public System.IAsyncResult BeginGetElvolioExportEnabled(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetElvolioExportEnabled", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndGetElvolioExportEnabled(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("GetElvolioExportEnabled", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetElvolioExportSecondary(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetElvolioExportSecondary", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndGetElvolioExportSecondary(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("GetElvolioExportSecondary", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetElvolioExportSecondary(bool exportSecondary, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = exportSecondary;
                System.IAsyncResult _result = base.BeginInvoke("SetElvolioExportSecondary", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetElvolioExportSecondary(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetElvolioExportSecondary", _args, result);
            }
            
            public System.IAsyncResult BeginGetElvolioExportPath(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetElvolioExportPath", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetElvolioExportPath(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetElvolioExportPath", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetElvolioExportPath(string path, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = path;
                System.IAsyncResult _result = base.BeginInvoke("SetElvolioExportPath", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetElvolioExportPath(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetElvolioExportPath", _args, result);
            }
            
            public System.IAsyncResult BeginGetElvolioExportMinutes(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetElvolioExportMinutes", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetElvolioExportMinutes(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("GetElvolioExportMinutes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetElvolioExportMinutes(int minutes, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = minutes;
                System.IAsyncResult _result = base.BeginInvoke("SetElvolioExportMinutes", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetElvolioExportMinutes(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetElvolioExportMinutes", _args, result);
            }
            
            public System.IAsyncResult BeginGetElvolioExportEventDelayMinutes(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetElvolioExportEventDelayMinutes", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("GetElvolioExportEventDelayMinutes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetElvolioExportEventDelayMinutes(int minutes, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = minutes;
                System.IAsyncResult _result = base.BeginInvoke("SetElvolioExportEventDelayMinutes", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetElvolioExportEventDelayMinutes", _args, result);
            }
            
            public System.IAsyncResult BeginGetAppSettings(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAppSettings", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.Dictionary<string, string> EndGetAppSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.Dictionary<string, string> _result = ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("GetAppSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetGraphDataWindow(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetGraphDataWindow", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetGraphDataWindow(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("GetGraphDataWindow", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetGraphDataWindow(int graphDataWindow, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = graphDataWindow;
                System.IAsyncResult _result = base.BeginInvoke("SetGraphDataWindow", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetGraphDataWindow(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetGraphDataWindow", _args, result);
            }
            
            public System.IAsyncResult BeginSetEnvironmentVariable(string name, object value, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = name;
                _args[1] = value;
                System.IAsyncResult _result = base.BeginInvoke("SetEnvironmentVariable", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetEnvironmentVariable(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetEnvironmentVariable", _args, result);
            }
            
            public System.IAsyncResult BeginGetEnvironmentVariable(string name, object defaultValue, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = name;
                _args[1] = defaultValue;
                System.IAsyncResult _result = base.BeginInvoke("GetEnvironmentVariable", _args, callback, asyncState);
                return _result;
            }
            
            public object EndGetEnvironmentVariable(System.IAsyncResult result) {
                object[] _args = new object[0];
                object _result = ((object)(base.EndInvoke("GetEnvironmentVariable", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAuthenticateMeterUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = user;
                System.IAsyncResult _result = base.BeginInvoke("AuthenticateMeterUser", _args, callback, asyncState);
                return _result;
            }
            
            public void EndAuthenticateMeterUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("AuthenticateMeterUser", _args, result);
            }
            
            public System.IAsyncResult BeginAuthenticateOspreyUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = user;
                System.IAsyncResult _result = base.BeginInvoke("AuthenticateOspreyUser", _args, callback, asyncState);
                return _result;
            }
            
            public void EndAuthenticateOspreyUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("AuthenticateOspreyUser", _args, result);
            }
            
            public System.IAsyncResult BeginLogoutOspreyAndMeterUsers(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("LogoutOspreyAndMeterUsers", _args, callback, asyncState);
                return _result;
            }
            
            public void EndLogoutOspreyAndMeterUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("LogoutOspreyAndMeterUsers", _args, result);
            }
            
            public System.IAsyncResult BeginIsOspreyUserAdministrator(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = user;
                System.IAsyncResult _result = base.BeginInvoke("IsOspreyUserAdministrator", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndIsOspreyUserAdministrator(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("IsOspreyUserAdministrator", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetUserAuthentication(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetUserAuthentication", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.UserAuthentication EndGetUserAuthentication(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.UserAuthentication _result = ((Osprey.Common.DataContracts.UserAuthentication)(base.EndInvoke("GetUserAuthentication", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCurrentLogLevel(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentLogLevel", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.Framework.LogLevelEnum EndGetCurrentLogLevel(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.Framework.LogLevelEnum _result = ((Osprey.Common.DataContracts.Framework.LogLevelEnum)(base.EndInvoke("GetCurrentLogLevel", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetCurrentLogLevel(Osprey.Common.DataContracts.Framework.LogLevelEnum level, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = level;
                System.IAsyncResult _result = base.BeginInvoke("SetCurrentLogLevel", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetCurrentLogLevel(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetCurrentLogLevel", _args, result);
            }
        }
    }
}
