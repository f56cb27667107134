namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MeteringConfigServiceClient : System.ServiceModel.ClientBase<MeteringConfigService>, MeteringConfigService {
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginGetMeteringConfigForMeterPointDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndGetMeteringConfigForMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeteringConfigForMeterPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginGetMeteringConfigDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndGetMeteringConfigDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeteringConfigCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginMeterIdExistsDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndMeterIdExistsDelegate;
        
        private System.Threading.SendOrPostCallback onMeterIdExistsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginMeterConfigExistsDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndMeterConfigExistsDelegate;
        
        private System.Threading.SendOrPostCallback onMeterConfigExistsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginInsertMeteringTemplateDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndInsertMeteringTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onInsertMeteringTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginInsertMeteringTemplateForVectoDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndInsertMeteringTemplateForVectoDelegate;
        
        private System.Threading.SendOrPostCallback onInsertMeteringTemplateForVectoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginGetMeterIdDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndGetMeterIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterIdCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginGetSpaceReclaimerSettingsDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndGetSpaceReclaimerSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSpaceReclaimerSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginSetSpaceReclaimerSettingsDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndSetSpaceReclaimerSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetSpaceReclaimerSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginListCurrentSensorTypesDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndListCurrentSensorTypesDelegate;
        
        private System.Threading.SendOrPostCallback onListCurrentSensorTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginListMeteringConfigForIdsDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndListMeteringConfigForIdsDelegate;
        
        private System.Threading.SendOrPostCallback onListMeteringConfigForIdsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginSaveConfigTemplateToInstrumentsDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndSaveConfigTemplateToInstrumentsDelegate;
        
        private System.Threading.SendOrPostCallback onSaveConfigTemplateToInstrumentsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginGetTrendFilterGraphDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndGetTrendFilterGraphDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrendFilterGraphCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public MeteringConfigServiceClient() {
        }
        
        public MeteringConfigServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MeteringConfigServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeteringConfigServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeteringConfigServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCook" +
                            "ieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetMeteringConfigForMeterPointCompletedEventArgs> GetMeteringConfigForMeterPointCompleted;
        
        public event System.EventHandler<GetMeteringConfigCompletedEventArgs> GetMeteringConfigCompleted;
        
        public event System.EventHandler<MeterIdExistsCompletedEventArgs> MeterIdExistsCompleted;
        
        public event System.EventHandler<MeterConfigExistsCompletedEventArgs> MeterConfigExistsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> InsertMeteringTemplateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> InsertMeteringTemplateForVectoCompleted;
        
        public event System.EventHandler<GetMeterIdCompletedEventArgs> GetMeterIdCompleted;
        
        public event System.EventHandler<GetSpaceReclaimerSettingsCompletedEventArgs> GetSpaceReclaimerSettingsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSpaceReclaimerSettingsCompleted;
        
        public event System.EventHandler<ListCurrentSensorTypesCompletedEventArgs> ListCurrentSensorTypesCompleted;
        
        public event System.EventHandler<ListMeteringConfigForIdsCompletedEventArgs> ListMeteringConfigForIdsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveConfigTemplateToInstrumentsCompleted;
        
        public event System.EventHandler<GetTrendFilterGraphCompletedEventArgs> GetTrendFilterGraphCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginGetMeteringConfigForMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeteringConfigForMeterPoint(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.MeteringConfigExt MeteringConfigService.EndGetMeteringConfigForMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndGetMeteringConfigForMeterPoint(result);
        }
        
        private System.IAsyncResult OnBeginGetMeteringConfigForMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return ((MeteringConfigService)(this)).BeginGetMeteringConfigForMeterPoint(meterPointId, callback, asyncState);
        }
        
        private object[] OnEndGetMeteringConfigForMeterPoint(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeteringConfigExt retVal = ((MeteringConfigService)(this)).EndGetMeteringConfigForMeterPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeteringConfigForMeterPointCompleted(object state) {
            if ((this.GetMeteringConfigForMeterPointCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeteringConfigForMeterPointCompleted(this, new GetMeteringConfigForMeterPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeteringConfigForMeterPointAsync(int meterPointId) {
            this.GetMeteringConfigForMeterPointAsync(meterPointId, null);
        }
        
        public void GetMeteringConfigForMeterPointAsync(int meterPointId, object userState) {
            if ((this.onBeginGetMeteringConfigForMeterPointDelegate == null)) {
                this.onBeginGetMeteringConfigForMeterPointDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginGetMeteringConfigForMeterPoint);
            }
            if ((this.onEndGetMeteringConfigForMeterPointDelegate == null)) {
                this.onEndGetMeteringConfigForMeterPointDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndGetMeteringConfigForMeterPoint);
            }
            if ((this.onGetMeteringConfigForMeterPointCompletedDelegate == null)) {
                this.onGetMeteringConfigForMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeteringConfigForMeterPointCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeteringConfigForMeterPointDelegate, new object[] {
                        meterPointId}, this.onEndGetMeteringConfigForMeterPointDelegate, this.onGetMeteringConfigForMeterPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginGetMeteringConfig(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeteringConfig(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.MeteringConfigExt MeteringConfigService.EndGetMeteringConfig(System.IAsyncResult result) {
            return base.Channel.EndGetMeteringConfig(result);
        }
        
        private System.IAsyncResult OnBeginGetMeteringConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return ((MeteringConfigService)(this)).BeginGetMeteringConfig(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeteringConfig(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeteringConfigExt retVal = ((MeteringConfigService)(this)).EndGetMeteringConfig(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeteringConfigCompleted(object state) {
            if ((this.GetMeteringConfigCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeteringConfigCompleted(this, new GetMeteringConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeteringConfigAsync(int meteringConfigId) {
            this.GetMeteringConfigAsync(meteringConfigId, null);
        }
        
        public void GetMeteringConfigAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetMeteringConfigDelegate == null)) {
                this.onBeginGetMeteringConfigDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginGetMeteringConfig);
            }
            if ((this.onEndGetMeteringConfigDelegate == null)) {
                this.onEndGetMeteringConfigDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndGetMeteringConfig);
            }
            if ((this.onGetMeteringConfigCompletedDelegate == null)) {
                this.onGetMeteringConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeteringConfigCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeteringConfigDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMeteringConfigDelegate, this.onGetMeteringConfigCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginMeterIdExists(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMeterIdExists(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool MeteringConfigService.EndMeterIdExists(System.IAsyncResult result) {
            return base.Channel.EndMeterIdExists(result);
        }
        
        private System.IAsyncResult OnBeginMeterIdExists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return ((MeteringConfigService)(this)).BeginMeterIdExists(meterPointId, callback, asyncState);
        }
        
        private object[] OnEndMeterIdExists(System.IAsyncResult result) {
            bool retVal = ((MeteringConfigService)(this)).EndMeterIdExists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnMeterIdExistsCompleted(object state) {
            if ((this.MeterIdExistsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.MeterIdExistsCompleted(this, new MeterIdExistsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MeterIdExistsAsync(int meterPointId) {
            this.MeterIdExistsAsync(meterPointId, null);
        }
        
        public void MeterIdExistsAsync(int meterPointId, object userState) {
            if ((this.onBeginMeterIdExistsDelegate == null)) {
                this.onBeginMeterIdExistsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginMeterIdExists);
            }
            if ((this.onEndMeterIdExistsDelegate == null)) {
                this.onEndMeterIdExistsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndMeterIdExists);
            }
            if ((this.onMeterIdExistsCompletedDelegate == null)) {
                this.onMeterIdExistsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMeterIdExistsCompleted);
            }
            base.InvokeAsync(this.onBeginMeterIdExistsDelegate, new object[] {
                        meterPointId}, this.onEndMeterIdExistsDelegate, this.onMeterIdExistsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginMeterConfigExists(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMeterConfigExists(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool MeteringConfigService.EndMeterConfigExists(System.IAsyncResult result) {
            return base.Channel.EndMeterConfigExists(result);
        }
        
        private System.IAsyncResult OnBeginMeterConfigExists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeteringConfigService)(this)).BeginMeterConfigExists(meterId, callback, asyncState);
        }
        
        private object[] OnEndMeterConfigExists(System.IAsyncResult result) {
            bool retVal = ((MeteringConfigService)(this)).EndMeterConfigExists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnMeterConfigExistsCompleted(object state) {
            if ((this.MeterConfigExistsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.MeterConfigExistsCompleted(this, new MeterConfigExistsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MeterConfigExistsAsync(int meterId) {
            this.MeterConfigExistsAsync(meterId, null);
        }
        
        public void MeterConfigExistsAsync(int meterId, object userState) {
            if ((this.onBeginMeterConfigExistsDelegate == null)) {
                this.onBeginMeterConfigExistsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginMeterConfigExists);
            }
            if ((this.onEndMeterConfigExistsDelegate == null)) {
                this.onEndMeterConfigExistsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndMeterConfigExists);
            }
            if ((this.onMeterConfigExistsCompletedDelegate == null)) {
                this.onMeterConfigExistsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMeterConfigExistsCompleted);
            }
            base.InvokeAsync(this.onBeginMeterConfigExistsDelegate, new object[] {
                        meterId}, this.onEndMeterConfigExistsDelegate, this.onMeterConfigExistsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginInsertMeteringTemplate(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertMeteringTemplate(meteringConfig, meterMonitors, meteringTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeteringConfigService.EndInsertMeteringTemplate(System.IAsyncResult result) {
            base.Channel.EndInsertMeteringTemplate(result);
        }
        
        private System.IAsyncResult OnBeginInsertMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeteringConfigExt meteringConfig = ((Osprey.Common.DataContracts.MeteringConfigExt)(inValues[0]));
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>)(inValues[1]));
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[2]));
            return ((MeteringConfigService)(this)).BeginInsertMeteringTemplate(meteringConfig, meterMonitors, meteringTemplate, callback, asyncState);
        }
        
        private object[] OnEndInsertMeteringTemplate(System.IAsyncResult result) {
            ((MeteringConfigService)(this)).EndInsertMeteringTemplate(result);
            return null;
        }
        
        private void OnInsertMeteringTemplateCompleted(object state) {
            if ((this.InsertMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertMeteringTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertMeteringTemplateAsync(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            this.InsertMeteringTemplateAsync(meteringConfig, meterMonitors, meteringTemplate, null);
        }
        
        public void InsertMeteringTemplateAsync(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, object userState) {
            if ((this.onBeginInsertMeteringTemplateDelegate == null)) {
                this.onBeginInsertMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginInsertMeteringTemplate);
            }
            if ((this.onEndInsertMeteringTemplateDelegate == null)) {
                this.onEndInsertMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndInsertMeteringTemplate);
            }
            if ((this.onInsertMeteringTemplateCompletedDelegate == null)) {
                this.onInsertMeteringTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertMeteringTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginInsertMeteringTemplateDelegate, new object[] {
                        meteringConfig,
                        meterMonitors,
                        meteringTemplate}, this.onEndInsertMeteringTemplateDelegate, this.onInsertMeteringTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginInsertMeteringTemplateForVecto(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertMeteringTemplateForVecto(config, meteringTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeteringConfigService.EndInsertMeteringTemplateForVecto(System.IAsyncResult result) {
            base.Channel.EndInsertMeteringTemplateForVecto(result);
        }
        
        private System.IAsyncResult OnBeginInsertMeteringTemplateForVecto(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.VectoConfiguration config = ((Osprey.Common.DataContracts.VectoConfiguration)(inValues[0]));
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[1]));
            return ((MeteringConfigService)(this)).BeginInsertMeteringTemplateForVecto(config, meteringTemplate, callback, asyncState);
        }

        private object[] OnEndInsertMeteringTemplateForVecto(System.IAsyncResult result) {
            ((MeteringConfigService)(this)).EndInsertMeteringTemplateForVecto(result);
            return null;
        }
        
        private void OnInsertMeteringTemplateForVectoCompleted(object state) {
            if ((this.InsertMeteringTemplateForVectoCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertMeteringTemplateForVectoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertMeteringTemplateForVectoAsync(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            this.InsertMeteringTemplateForVectoAsync(config, meteringTemplate, null);
        }
        
        public void InsertMeteringTemplateForVectoAsync(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, object userState) {
            if ((this.onBeginInsertMeteringTemplateForVectoDelegate == null)) {
                this.onBeginInsertMeteringTemplateForVectoDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginInsertMeteringTemplateForVecto);
            }
            if ((this.onEndInsertMeteringTemplateForVectoDelegate == null)) {
                this.onEndInsertMeteringTemplateForVectoDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndInsertMeteringTemplateForVecto);
            }
            if ((this.onInsertMeteringTemplateForVectoCompletedDelegate == null)) {
                this.onInsertMeteringTemplateForVectoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertMeteringTemplateForVectoCompleted);
            }
            base.InvokeAsync(this.onBeginInsertMeteringTemplateForVectoDelegate, new object[] {
                        config,
                        meteringTemplate}, this.onEndInsertMeteringTemplateForVectoDelegate, this.onInsertMeteringTemplateForVectoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginGetMeterId(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterId(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int MeteringConfigService.EndGetMeterId(System.IAsyncResult result) {
            return base.Channel.EndGetMeterId(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return ((MeteringConfigService)(this)).BeginGetMeterId(meterPointId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterId(System.IAsyncResult result) {
            int retVal = ((MeteringConfigService)(this)).EndGetMeterId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterIdCompleted(object state) {
            if ((this.GetMeterIdCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterIdCompleted(this, new GetMeterIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterIdAsync(int meterPointId) {
            this.GetMeterIdAsync(meterPointId, null);
        }
        
        public void GetMeterIdAsync(int meterPointId, object userState) {
            if ((this.onBeginGetMeterIdDelegate == null)) {
                this.onBeginGetMeterIdDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginGetMeterId);
            }
            if ((this.onEndGetMeterIdDelegate == null)) {
                this.onEndGetMeterIdDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndGetMeterId);
            }
            if ((this.onGetMeterIdCompletedDelegate == null)) {
                this.onGetMeterIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterIdDelegate, new object[] {
                        meterPointId}, this.onEndGetMeterIdDelegate, this.onGetMeterIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginGetSpaceReclaimerSettings(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSpaceReclaimerSettings(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.SpaceReclaimerSettings MeteringConfigService.EndGetSpaceReclaimerSettings(System.IAsyncResult result) {
            return base.Channel.EndGetSpaceReclaimerSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetSpaceReclaimerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeteringConfigService)(this)).BeginGetSpaceReclaimerSettings(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetSpaceReclaimerSettings(System.IAsyncResult result) {
            Osprey.Common.DataContracts.SpaceReclaimerSettings retVal = ((MeteringConfigService)(this)).EndGetSpaceReclaimerSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSpaceReclaimerSettingsCompleted(object state) {
            if ((this.GetSpaceReclaimerSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSpaceReclaimerSettingsCompleted(this, new GetSpaceReclaimerSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSpaceReclaimerSettingsAsync(int meterId) {
            this.GetSpaceReclaimerSettingsAsync(meterId, null);
        }
        
        public void GetSpaceReclaimerSettingsAsync(int meterId, object userState) {
            if ((this.onBeginGetSpaceReclaimerSettingsDelegate == null)) {
                this.onBeginGetSpaceReclaimerSettingsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginGetSpaceReclaimerSettings);
            }
            if ((this.onEndGetSpaceReclaimerSettingsDelegate == null)) {
                this.onEndGetSpaceReclaimerSettingsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndGetSpaceReclaimerSettings);
            }
            if ((this.onGetSpaceReclaimerSettingsCompletedDelegate == null)) {
                this.onGetSpaceReclaimerSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSpaceReclaimerSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSpaceReclaimerSettingsDelegate, new object[] {
                        meterId}, this.onEndGetSpaceReclaimerSettingsDelegate, this.onGetSpaceReclaimerSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginSetSpaceReclaimerSettings(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSpaceReclaimerSettings(meterId, spaceReclaimerSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeteringConfigService.EndSetSpaceReclaimerSettings(System.IAsyncResult result) {
            base.Channel.EndSetSpaceReclaimerSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetSpaceReclaimerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings = ((Osprey.Common.DataContracts.SpaceReclaimerSettings)(inValues[1]));
            return ((MeteringConfigService)(this)).BeginSetSpaceReclaimerSettings(meterId, spaceReclaimerSettings, callback, asyncState);
        }
        
        private object[] OnEndSetSpaceReclaimerSettings(System.IAsyncResult result) {
            ((MeteringConfigService)(this)).EndSetSpaceReclaimerSettings(result);
            return null;
        }
        
        private void OnSetSpaceReclaimerSettingsCompleted(object state) {
            if ((this.SetSpaceReclaimerSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSpaceReclaimerSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSpaceReclaimerSettingsAsync(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings) {
            this.SetSpaceReclaimerSettingsAsync(meterId, spaceReclaimerSettings, null);
        }
        
        public void SetSpaceReclaimerSettingsAsync(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings, object userState) {
            if ((this.onBeginSetSpaceReclaimerSettingsDelegate == null)) {
                this.onBeginSetSpaceReclaimerSettingsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginSetSpaceReclaimerSettings);
            }
            if ((this.onEndSetSpaceReclaimerSettingsDelegate == null)) {
                this.onEndSetSpaceReclaimerSettingsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndSetSpaceReclaimerSettings);
            }
            if ((this.onSetSpaceReclaimerSettingsCompletedDelegate == null)) {
                this.onSetSpaceReclaimerSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSpaceReclaimerSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetSpaceReclaimerSettingsDelegate, new object[] {
                        meterId,
                        spaceReclaimerSettings}, this.onEndSetSpaceReclaimerSettingsDelegate, this.onSetSpaceReclaimerSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginListCurrentSensorTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListCurrentSensorTypes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorType> MeteringConfigService.EndListCurrentSensorTypes(System.IAsyncResult result) {
            return base.Channel.EndListCurrentSensorTypes(result);
        }
        
        private System.IAsyncResult OnBeginListCurrentSensorTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MeteringConfigService)(this)).BeginListCurrentSensorTypes(callback, asyncState);
        }
        
        private object[] OnEndListCurrentSensorTypes(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorType> retVal = ((MeteringConfigService)(this)).EndListCurrentSensorTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListCurrentSensorTypesCompleted(object state) {
            if ((this.ListCurrentSensorTypesCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListCurrentSensorTypesCompleted(this, new ListCurrentSensorTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListCurrentSensorTypesAsync() {
            this.ListCurrentSensorTypesAsync(null);
        }
        
        public void ListCurrentSensorTypesAsync(object userState) {
            if ((this.onBeginListCurrentSensorTypesDelegate == null)) {
                this.onBeginListCurrentSensorTypesDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginListCurrentSensorTypes);
            }
            if ((this.onEndListCurrentSensorTypesDelegate == null)) {
                this.onEndListCurrentSensorTypesDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndListCurrentSensorTypes);
            }
            if ((this.onListCurrentSensorTypesCompletedDelegate == null)) {
                this.onListCurrentSensorTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListCurrentSensorTypesCompleted);
            }
            base.InvokeAsync(this.onBeginListCurrentSensorTypesDelegate, null, this.onEndListCurrentSensorTypesDelegate, this.onListCurrentSensorTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginListMeteringConfigForIds(System.Collections.Generic.List<int> meteringConfigIds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMeteringConfigForIds(meteringConfigIds, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringConfigExt> MeteringConfigService.EndListMeteringConfigForIds(System.IAsyncResult result) {
            return base.Channel.EndListMeteringConfigForIds(result);
        }
        
        private System.IAsyncResult OnBeginListMeteringConfigForIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meteringConfigIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            return ((MeteringConfigService)(this)).BeginListMeteringConfigForIds(meteringConfigIds, callback, asyncState);
        }
        
        private object[] OnEndListMeteringConfigForIds(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringConfigExt> retVal = ((MeteringConfigService)(this)).EndListMeteringConfigForIds(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListMeteringConfigForIdsCompleted(object state) {
            if ((this.ListMeteringConfigForIdsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListMeteringConfigForIdsCompleted(this, new ListMeteringConfigForIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListMeteringConfigForIdsAsync(System.Collections.Generic.List<int> meteringConfigIds) {
            this.ListMeteringConfigForIdsAsync(meteringConfigIds, null);
        }
        
        public void ListMeteringConfigForIdsAsync(System.Collections.Generic.List<int> meteringConfigIds, object userState) {
            if ((this.onBeginListMeteringConfigForIdsDelegate == null)) {
                this.onBeginListMeteringConfigForIdsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginListMeteringConfigForIds);
            }
            if ((this.onEndListMeteringConfigForIdsDelegate == null)) {
                this.onEndListMeteringConfigForIdsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndListMeteringConfigForIds);
            }
            if ((this.onListMeteringConfigForIdsCompletedDelegate == null)) {
                this.onListMeteringConfigForIdsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListMeteringConfigForIdsCompleted);
            }
            base.InvokeAsync(this.onBeginListMeteringConfigForIdsDelegate, new object[] {
                        meteringConfigIds}, this.onEndListMeteringConfigForIdsDelegate, this.onListMeteringConfigForIdsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginSaveConfigTemplateToInstruments(System.Collections.Generic.List<int> meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveConfigTemplateToInstruments(meterIds, templateName, templateType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeteringConfigService.EndSaveConfigTemplateToInstruments(System.IAsyncResult result) {
            base.Channel.EndSaveConfigTemplateToInstruments(result);
        }
        
        private System.IAsyncResult OnBeginSaveConfigTemplateToInstruments(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            string templateName = ((string)(inValues[1]));
            Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType = ((Osprey.Common.DataContracts.MeteringTemplateTypeEnum)(inValues[2]));
            return ((MeteringConfigService)(this)).BeginSaveConfigTemplateToInstruments(meterIds, templateName, templateType, callback, asyncState);
        }
        
        private object[] OnEndSaveConfigTemplateToInstruments(System.IAsyncResult result) {
            ((MeteringConfigService)(this)).EndSaveConfigTemplateToInstruments(result);
            return null;
        }
        
        private void OnSaveConfigTemplateToInstrumentsCompleted(object state) {
            if ((this.SaveConfigTemplateToInstrumentsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveConfigTemplateToInstrumentsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveConfigTemplateToInstrumentsAsync(System.Collections.Generic.List<int> meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType) {
            this.SaveConfigTemplateToInstrumentsAsync(meterIds, templateName, templateType, null);
        }
        
        public void SaveConfigTemplateToInstrumentsAsync(System.Collections.Generic.List<int> meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType, object userState) {
            if ((this.onBeginSaveConfigTemplateToInstrumentsDelegate == null)) {
                this.onBeginSaveConfigTemplateToInstrumentsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginSaveConfigTemplateToInstruments);
            }
            if ((this.onEndSaveConfigTemplateToInstrumentsDelegate == null)) {
                this.onEndSaveConfigTemplateToInstrumentsDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndSaveConfigTemplateToInstruments);
            }
            if ((this.onSaveConfigTemplateToInstrumentsCompletedDelegate == null)) {
                this.onSaveConfigTemplateToInstrumentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveConfigTemplateToInstrumentsCompleted);
            }
            base.InvokeAsync(this.onBeginSaveConfigTemplateToInstrumentsDelegate, new object[] {
                        meterIds,
                        templateName,
                        templateType}, this.onEndSaveConfigTemplateToInstrumentsDelegate, this.onSaveConfigTemplateToInstrumentsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeteringConfigService.BeginGetTrendFilterGraph(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrendFilterGraph(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.GraphNode MeteringConfigService.EndGetTrendFilterGraph(System.IAsyncResult result) {
            return base.Channel.EndGetTrendFilterGraph(result);
        }
        
        private System.IAsyncResult OnBeginGetTrendFilterGraph(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MeteringConfigService)(this)).BeginGetTrendFilterGraph(callback, asyncState);
        }
        
        private object[] OnEndGetTrendFilterGraph(System.IAsyncResult result) {
            Osprey.Common.DataContracts.GraphNode retVal = ((MeteringConfigService)(this)).EndGetTrendFilterGraph(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrendFilterGraphCompleted(object state) {
            if ((this.GetTrendFilterGraphCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrendFilterGraphCompleted(this, new GetTrendFilterGraphCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTrendFilterGraphAsync() {
            this.GetTrendFilterGraphAsync(null);
        }
        
        public void GetTrendFilterGraphAsync(object userState) {
            if ((this.onBeginGetTrendFilterGraphDelegate == null)) {
                this.onBeginGetTrendFilterGraphDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginGetTrendFilterGraph);
            }
            if ((this.onEndGetTrendFilterGraphDelegate == null)) {
                this.onEndGetTrendFilterGraphDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndGetTrendFilterGraph);
            }
            if ((this.onGetTrendFilterGraphCompletedDelegate == null)) {
                this.onGetTrendFilterGraphCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrendFilterGraphCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrendFilterGraphDelegate, null, this.onEndGetTrendFilterGraphDelegate, this.onGetTrendFilterGraphCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<MeteringConfigService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override MeteringConfigService CreateChannel() {
            return new MeteringConfigServiceClientChannel(this);
        }
        
        private class MeteringConfigServiceClientChannel : System.ServiceModel.ClientBase<MeteringConfigService>.ChannelBase<MeteringConfigService>, MeteringConfigService {
            
            public MeteringConfigServiceClientChannel(System.ServiceModel.ClientBase<MeteringConfigService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetMeteringConfigForMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeteringConfigForMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfigForMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.MeteringConfigExt _result = ((Osprey.Common.DataContracts.MeteringConfigExt)(base.EndInvoke("GetMeteringConfigForMeterPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMeteringConfig(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeteringConfig", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.MeteringConfigExt _result = ((Osprey.Common.DataContracts.MeteringConfigExt)(base.EndInvoke("GetMeteringConfig", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginMeterIdExists(int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("MeterIdExists", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndMeterIdExists(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("MeterIdExists", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginMeterConfigExists(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                System.IAsyncResult _result = base.BeginInvoke("MeterConfigExists", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndMeterConfigExists(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("MeterConfigExists", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginInsertMeteringTemplate(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meteringConfig;
                _args[1] = meterMonitors;
                _args[2] = meteringTemplate;
                System.IAsyncResult _result = base.BeginInvoke("InsertMeteringTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public void EndInsertMeteringTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("InsertMeteringTemplate", _args, result);
            }
            
            public System.IAsyncResult BeginInsertMeteringTemplateForVecto(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = config;
                _args[1] = meteringTemplate;
                System.IAsyncResult _result = base.BeginInvoke("InsertMeteringTemplateForVecto", _args, callback, asyncState);
                return _result;
            }
            
            public void EndInsertMeteringTemplateForVecto(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("InsertMeteringTemplateForVecto", _args, result);
            }
            
            public System.IAsyncResult BeginGetMeterId(int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterId", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetMeterId(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("GetMeterId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetSpaceReclaimerSettings(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                System.IAsyncResult _result = base.BeginInvoke("GetSpaceReclaimerSettings", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.SpaceReclaimerSettings EndGetSpaceReclaimerSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.SpaceReclaimerSettings _result = ((Osprey.Common.DataContracts.SpaceReclaimerSettings)(base.EndInvoke("GetSpaceReclaimerSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetSpaceReclaimerSettings(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = spaceReclaimerSettings;
                System.IAsyncResult _result = base.BeginInvoke("SetSpaceReclaimerSettings", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetSpaceReclaimerSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetSpaceReclaimerSettings", _args, result);
            }
            
            public System.IAsyncResult BeginListCurrentSensorTypes(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ListCurrentSensorTypes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorType> EndListCurrentSensorTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorType> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.CurrentSensorType>)(base.EndInvoke("ListCurrentSensorTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginListMeteringConfigForIds(System.Collections.Generic.List<int> meteringConfigIds, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigIds;
                System.IAsyncResult _result = base.BeginInvoke("ListMeteringConfigForIds", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringConfigExt> EndListMeteringConfigForIds(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringConfigExt> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringConfigExt>)(base.EndInvoke("ListMeteringConfigForIds", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveConfigTemplateToInstruments(System.Collections.Generic.List<int> meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterIds;
                _args[1] = templateName;
                _args[2] = templateType;
                System.IAsyncResult _result = base.BeginInvoke("SaveConfigTemplateToInstruments", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSaveConfigTemplateToInstruments(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SaveConfigTemplateToInstruments", _args, result);
            }
            
            public System.IAsyncResult BeginGetTrendFilterGraph(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTrendFilterGraph", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.GraphNode EndGetTrendFilterGraph(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.GraphNode _result = ((Osprey.Common.DataContracts.GraphNode)(base.EndInvoke("GetTrendFilterGraph", _args, result)));
                return _result;
            }
        }
    }
}
