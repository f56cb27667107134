namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {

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
        
        public Osprey.Common.DataContracts.MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId) {
            return base.Channel.GetMeteringConfigForMeterPoint(meterPointId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeteringConfigForMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeteringConfigForMeterPoint(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfigForMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndGetMeteringConfigForMeterPoint(result);
        }
        
        private System.IAsyncResult OnBeginGetMeteringConfigForMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return this.BeginGetMeteringConfigForMeterPoint(meterPointId, callback, asyncState);
        }
        
        private object[] OnEndGetMeteringConfigForMeterPoint(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeteringConfigExt retVal = this.EndGetMeteringConfigForMeterPoint(result);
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
        
        public Osprey.Common.DataContracts.MeteringConfigExt GetMeteringConfig(int meteringConfigId) {
            return base.Channel.GetMeteringConfig(meteringConfigId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeteringConfig(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeteringConfig(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeteringConfigExt EndGetMeteringConfig(System.IAsyncResult result) {
            return base.Channel.EndGetMeteringConfig(result);
        }
        
        private System.IAsyncResult OnBeginGetMeteringConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return this.BeginGetMeteringConfig(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeteringConfig(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeteringConfigExt retVal = this.EndGetMeteringConfig(result);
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
        
        public bool MeterIdExists(int meterPointId) {
            return base.Channel.MeterIdExists(meterPointId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMeterIdExists(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMeterIdExists(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndMeterIdExists(System.IAsyncResult result) {
            return base.Channel.EndMeterIdExists(result);
        }
        
        private System.IAsyncResult OnBeginMeterIdExists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return this.BeginMeterIdExists(meterPointId, callback, asyncState);
        }
        
        private object[] OnEndMeterIdExists(System.IAsyncResult result) {
            bool retVal = this.EndMeterIdExists(result);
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
        
        public bool MeterConfigExists(int meterId) {
            return base.Channel.MeterConfigExists(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMeterConfigExists(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMeterConfigExists(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndMeterConfigExists(System.IAsyncResult result) {
            return base.Channel.EndMeterConfigExists(result);
        }
        
        private System.IAsyncResult OnBeginMeterConfigExists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginMeterConfigExists(meterId, callback, asyncState);
        }
        
        private object[] OnEndMeterConfigExists(System.IAsyncResult result) {
            bool retVal = this.EndMeterConfigExists(result);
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
        
        public void InsertMeteringTemplate(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            base.Channel.InsertMeteringTemplate(meteringConfig, meterMonitors, meteringTemplate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertMeteringTemplate(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertMeteringTemplate(meteringConfig, meterMonitors, meteringTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndInsertMeteringTemplate(System.IAsyncResult result) {
            base.Channel.EndInsertMeteringTemplate(result);
        }
        
        private System.IAsyncResult OnBeginInsertMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeteringConfigExt meteringConfig = ((Osprey.Common.DataContracts.MeteringConfigExt)(inValues[0]));
            Osprey.Common.DataContracts.MeterMonitor[] meterMonitors = ((Osprey.Common.DataContracts.MeterMonitor[])(inValues[1]));
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[2]));
            return this.BeginInsertMeteringTemplate(meteringConfig, meterMonitors, meteringTemplate, callback, asyncState);
        }
        
        private object[] OnEndInsertMeteringTemplate(System.IAsyncResult result) {
            this.EndInsertMeteringTemplate(result);
            return null;
        }
        
        private void OnInsertMeteringTemplateCompleted(object state) {
            if ((this.InsertMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertMeteringTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void InsertMeteringTemplateAsync(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            this.InsertMeteringTemplateAsync(meteringConfig, meterMonitors, meteringTemplate, null);
        }
        
        public void InsertMeteringTemplateAsync(Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, Osprey.Common.DataContracts.MeterMonitor[] meterMonitors, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, object userState) {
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
        
        public void InsertMeteringTemplateForVecto(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            base.Channel.InsertMeteringTemplateForVecto(config, meteringTemplate);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertMeteringTemplateForVecto(Osprey.Common.DataContracts.VectoConfiguration config, Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertMeteringTemplateForVecto(config, meteringTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndInsertMeteringTemplateForVecto(System.IAsyncResult result) {
            base.Channel.EndInsertMeteringTemplateForVecto(result);
        }
        
        private System.IAsyncResult OnBeginInsertMeteringTemplateForVecto(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.VectoConfiguration config = ((Osprey.Common.DataContracts.VectoConfiguration)(inValues[0]));
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[1]));
            return this.BeginInsertMeteringTemplateForVecto(config, meteringTemplate, callback, asyncState);
        }
        
        private object[] OnEndInsertMeteringTemplateForVecto(System.IAsyncResult result) {
            this.EndInsertMeteringTemplateForVecto(result);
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
        
        public int GetMeterId(int meterPointId) {
            return base.Channel.GetMeterId(meterPointId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeterId(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterId(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetMeterId(System.IAsyncResult result) {
            return base.Channel.EndGetMeterId(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return this.BeginGetMeterId(meterPointId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterId(System.IAsyncResult result) {
            int retVal = this.EndGetMeterId(result);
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
        
        public Osprey.Common.DataContracts.SpaceReclaimerSettings GetSpaceReclaimerSettings(int meterId) {
            return base.Channel.GetSpaceReclaimerSettings(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSpaceReclaimerSettings(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSpaceReclaimerSettings(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.SpaceReclaimerSettings EndGetSpaceReclaimerSettings(System.IAsyncResult result) {
            return base.Channel.EndGetSpaceReclaimerSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetSpaceReclaimerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginGetSpaceReclaimerSettings(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetSpaceReclaimerSettings(System.IAsyncResult result) {
            Osprey.Common.DataContracts.SpaceReclaimerSettings retVal = this.EndGetSpaceReclaimerSettings(result);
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
        
        public void SetSpaceReclaimerSettings(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings) {
            base.Channel.SetSpaceReclaimerSettings(meterId, spaceReclaimerSettings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSpaceReclaimerSettings(int meterId, Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSpaceReclaimerSettings(meterId, spaceReclaimerSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSpaceReclaimerSettings(System.IAsyncResult result) {
            base.Channel.EndSetSpaceReclaimerSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetSpaceReclaimerSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.SpaceReclaimerSettings spaceReclaimerSettings = ((Osprey.Common.DataContracts.SpaceReclaimerSettings)(inValues[1]));
            return this.BeginSetSpaceReclaimerSettings(meterId, spaceReclaimerSettings, callback, asyncState);
        }
        
        private object[] OnEndSetSpaceReclaimerSettings(System.IAsyncResult result) {
            this.EndSetSpaceReclaimerSettings(result);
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
        
        public Osprey.Common.DataContracts.CurrentSensorType[] ListCurrentSensorTypes() {
            return base.Channel.ListCurrentSensorTypes();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListCurrentSensorTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListCurrentSensorTypes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.CurrentSensorType[] EndListCurrentSensorTypes(System.IAsyncResult result) {
            return base.Channel.EndListCurrentSensorTypes(result);
        }
        
        private System.IAsyncResult OnBeginListCurrentSensorTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginListCurrentSensorTypes(callback, asyncState);
        }
        
        private object[] OnEndListCurrentSensorTypes(System.IAsyncResult result) {
            Osprey.Common.DataContracts.CurrentSensorType[] retVal = this.EndListCurrentSensorTypes(result);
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
        
        public Osprey.Common.DataContracts.MeteringConfigExt[] ListMeteringConfigForIds(int[] meteringConfigIds) {
            return base.Channel.ListMeteringConfigForIds(meteringConfigIds);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListMeteringConfigForIds(int[] meteringConfigIds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMeteringConfigForIds(meteringConfigIds, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeteringConfigExt[] EndListMeteringConfigForIds(System.IAsyncResult result) {
            return base.Channel.EndListMeteringConfigForIds(result);
        }
        
        private System.IAsyncResult OnBeginListMeteringConfigForIds(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int[] meteringConfigIds = ((int[])(inValues[0]));
            return this.BeginListMeteringConfigForIds(meteringConfigIds, callback, asyncState);
        }
        
        private object[] OnEndListMeteringConfigForIds(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeteringConfigExt[] retVal = this.EndListMeteringConfigForIds(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListMeteringConfigForIdsCompleted(object state) {
            if ((this.ListMeteringConfigForIdsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListMeteringConfigForIdsCompleted(this, new ListMeteringConfigForIdsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListMeteringConfigForIdsAsync(int[] meteringConfigIds) {
            this.ListMeteringConfigForIdsAsync(meteringConfigIds, null);
        }
        
        public void ListMeteringConfigForIdsAsync(int[] meteringConfigIds, object userState) {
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
        
        public void SaveConfigTemplateToInstruments(int[] meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType) {
            base.Channel.SaveConfigTemplateToInstruments(meterIds, templateName, templateType);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveConfigTemplateToInstruments(int[] meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveConfigTemplateToInstruments(meterIds, templateName, templateType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSaveConfigTemplateToInstruments(System.IAsyncResult result) {
            base.Channel.EndSaveConfigTemplateToInstruments(result);
        }
        
        private System.IAsyncResult OnBeginSaveConfigTemplateToInstruments(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int[] meterIds = ((int[])(inValues[0]));
            string templateName = ((string)(inValues[1]));
            Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType = ((Osprey.Common.DataContracts.MeteringTemplateTypeEnum)(inValues[2]));
            return this.BeginSaveConfigTemplateToInstruments(meterIds, templateName, templateType, callback, asyncState);
        }
        
        private object[] OnEndSaveConfigTemplateToInstruments(System.IAsyncResult result) {
            this.EndSaveConfigTemplateToInstruments(result);
            return null;
        }
        
        private void OnSaveConfigTemplateToInstrumentsCompleted(object state) {
            if ((this.SaveConfigTemplateToInstrumentsCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveConfigTemplateToInstrumentsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveConfigTemplateToInstrumentsAsync(int[] meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType) {
            this.SaveConfigTemplateToInstrumentsAsync(meterIds, templateName, templateType, null);
        }
        
        public void SaveConfigTemplateToInstrumentsAsync(int[] meterIds, string templateName, Osprey.Common.DataContracts.MeteringTemplateTypeEnum templateType, object userState) {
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
        
        public Osprey.Common.DataContracts.GraphNode GetTrendFilterGraph() {
            return base.Channel.GetTrendFilterGraph();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTrendFilterGraph(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrendFilterGraph(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.GraphNode EndGetTrendFilterGraph(System.IAsyncResult result) {
            return base.Channel.EndGetTrendFilterGraph(result);
        }
        
        private System.IAsyncResult OnBeginGetTrendFilterGraph(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetTrendFilterGraph(callback, asyncState);
        }
        
        private object[] OnEndGetTrendFilterGraph(System.IAsyncResult result) {
            Osprey.Common.DataContracts.GraphNode retVal = this.EndGetTrendFilterGraph(result);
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
    }
}
